// Stand-in for the iOS StoreKit in-app purchase plug-in's product class: the Android build only names it as the
// element type of an unused dictionary in PurchasableManager, so it has no members.
public class StoreKitProduct {
}
