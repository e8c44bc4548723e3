/*
 * Sells powerup packs and conversion packs that are paid for by deducting PremiumCurrency, and
 * buys PremiumCurrency packs through Android in-app billing, where a server checks the signed
 * receipt before the pack is credited. Awake builds the powerup unlock table, hooks the billing
 * events and applies the remote item overrides, and Start then picks the production or staging
 * verification server. A billing purchase is held in currentPurchase until the signature-verified
 * event runs VerifyReceipt, whose result reaches ReceiptValidated to credit the pack and queue
 * events. Quantities, costs and display names are overwritten again on every item configuration
 * update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchasableManager : MonoBehaviour
{
    #region Analytics
    /// <summary>
    /// These keys are looked up in the remote item parameters; under each key, a field named after
    /// a pack ID holds a comma-separated override string.
    /// </summary>
    private const string AB_POWERUP_PACKS_KEY = "POWERUP.PACKS";
    private const string AB_BUSTER_BUCK_CONVERSION_KEY = "CONVERSION.PACKS";
    private const string AB_BUSTER_BUCK_PACKS_KEY = "BUSTERBUCKS.PACKS";
    #endregion

    #region Android IAP Verification URLS
    /// <summary>
    /// Start chooses one of these by the release flag, and VerifyReceipt posts to whichever was
    /// chosen.
    /// </summary>
    private const string androidReceiptVerificationServerStaging = "https://iap-staging.studio.example/iap_android.php";
    private const string androidReceiptVerificationServerProduction = "https://iap.studio.example/iap_android.php";
    #endregion

    #region PowerUp Packs
    [SerializeField]
    private PowerUpPurchaseData[] powerUpPurchasables;
    #endregion

    #region Buster Bucks
    [SerializeField]
    private BusterBuckPurchaseData[] busterBuckPurchasables;
    #endregion

    #region Conversions
    [SerializeField]
    private BusterBuckToPettyCashConversionData[] busterBuckConversions;
    #endregion

    private PlayerStats playerStats;
    #region PowerUp Unlocking

    [SerializeField]
    private PowerUpUnlockLevel[] unlockLevels;
    /// <summary>
    /// Built in Awake from unlockLevels and keyed by powerup name; a name that appears twice in the
    /// array makes Add throw.
    /// </summary>
    private Dictionary<string, int> unlockLevelsDict = new Dictionary<string, int>();

    [System.Serializable]
    public class PowerUpUnlockLevel
    {
        public string name;
        public int level;
    }

    #endregion

    /// <summary>
    /// The billing pack still waiting for its receipt check; only one pending pack is tracked, and
    /// ReceiptValidated clears it after a successful credit.
    /// </summary>
    private BusterBuckPurchaseData currentPurchase;
    private AudioManager audioManager;
    
    public static PurchasableManager Instance { get { return s_Instance; } }
    /// <summary>
    /// Assigned in Awake, so the most recently awakened manager is the one Instance returns.
    /// </summary>
    private static PurchasableManager s_Instance = null;

    // AndroidIAP
    private bool playStoreIAPSupported;
    /// <summary>
    /// Stays null until Start, so a receipt check can only be posted after Start has run.
    /// </summary>
    private string androidReceiptVerificationServer;
    private Dictionary<string, StoreKitProduct> productList = new Dictionary<string, StoreKitProduct>();
    void Awake()
    {
        // Assigned first so other objects' Start methods and the Locked and UnlockLevel getters
        // can reach the instance.
        s_Instance = this;
        audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
        // A dictionary to match powerups with corresponding unlock levels
        foreach (PowerUpUnlockLevel unlockLevel in unlockLevels)
        {
            unlockLevelsDict.Add(unlockLevel.name, unlockLevel.level);
        }

        // Billing handlers are registered before the overrides load; the overrides are applied now
        // and again on every configuration update until OnDestroy unhooks them.
        InitializeIAPsPlayStore();
        AnalyticsManager.ItemsConfigurationUpdated += UpdatePurchasables;
        UpdatePurchasables();
    }

    void Start()
    {
        playerStats = PlayerStats.Instance;

        // Relies on AnalyticsManager.Instance already existing when Start runs.
        if (AnalyticsManager.Instance.isReleaseBuild)
        {
            androidReceiptVerificationServer = androidReceiptVerificationServerProduction;
        }
        else
        {
            androidReceiptVerificationServer = androidReceiptVerificationServerStaging;
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
        }
    }

    void OnDestroy()
    {
        AnalyticsManager.ItemsConfigurationUpdated -= UpdatePurchasables;
    }

    /// <summary>
    /// Spends PremiumCurrency on a powerup pack. It returns false and changes nothing for an
    /// unknown id, an invalid powerup or too little currency. For example, with 3 held, a pack of 5
    /// costing 20 and 50 owned, the player ends with 30 owned and 8 held.
    /// </summary>
    public bool PurchasePowerUpPack(string id)
    {
        PowerUpPurchaseData purchase = GetPowerUpPurchase(id);

        if (purchase == null)
        {
            Debug.LogError(id + " does not exist!");
            return false;
        }

        // A negative count marks a powerup name the inventory does not recognise.
        int count = playerStats.PowerUps.GetPowerUpQuantity(purchase.powerUpName);

        if (count < 0)
        {
            Debug.LogError(purchase.powerUpName + " is not a valid powerup!");
            return false;
        }

        if (playerStats.PremiumCurrency < purchase.cost)
        {
            return false;
        }

        // Currency is deducted only after every check has passed.
        playerStats.PremiumCurrency -= purchase.cost;
        playerStats.PowerUps.SetPowerUpQuantity(purchase.powerUpName, count + purchase.quantity);
        audioManager.PlayAudio(AudioManager.CINEMATIC_IMPACT_FAST);

        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.IAP_PURCHASED, id);
        AnalyticsManager.Instance.AddPurchaseEvent(id, CurrencyTypeEnum.BUSTER_BUCKS, purchase.cost, 1);
        return true;
    }

    /// <summary>
    /// Only starts the billing flow; the currency is credited later by ReceiptValidated once the
    /// server accepts the receipt.
    /// </summary>
    public void PurchaseBusterBuckPack(string id)
    {
        BusterBuckPurchaseData purchase = GetBusterBuckPurchase(id);

        if (purchase == null)
        {
            Debug.LogError(id + " does not exist!");
        }
        else if (playStoreIAPSupported)
        {
            // Stored before the billing call so the later receipt handling knows which pack to
            // credit; a second purchase started before that replaces it.
            currentPurchase = purchase;
            Debug.Log("Purchase Product: " + purchase.ID.ToLower());
            // The billing product ID is the pack ID lowercased.
            IABAndroid.purchaseProduct(purchase.ID.ToLower());
        }
        else
        {
            EtceteraAndroid.showToast("Billing is not supported on this device.", false);
        }
    }

    /// <summary>
    /// Swaps PremiumCurrency for Currency at the pack's fixed rate. For example, a pack of 10 for
    /// 500 on a balance of 12 leaves 2 and adds 500; with fewer than 10 it returns false.
    /// </summary>
    public bool PurchaseBusterBuckConversionPack(string id)
    {
        BusterBuckToPettyCashConversionData conversion = GetBusterBuckConversion(id);

        if (conversion == null)
        {
            Debug.LogError(id + " does not exist!");
            return false;
        }

        if (playerStats.PremiumCurrency < conversion.busterBuckQuantity)
        {
            return false;
        }

        playerStats.PremiumCurrency -= conversion.busterBuckQuantity;
        playerStats.Currency += conversion.pettyCashQuantity;

        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.IAP_PURCHASED, id);
        AnalyticsManager.Instance.AddPurchaseEvent(id, CurrencyTypeEnum.BUSTER_BUCKS, conversion.busterBuckQuantity, 1);
        return true;
    }

    /// <summary>
    /// Posts a receipt to a fixed endpoint and hands the outcome to ReceiptValidated; only a reply
    /// body of exactly "ok" with no error counts as valid.
    /// </summary>
    IEnumerator SendReceiptToServer(string receipt)
    {
        var form = new WWWForm();
        form.AddField("receipt", receipt);

        var webRequest = new WWW("https://iap.studio.example/iap.php", form);

        yield return webRequest;

        if (webRequest.error != null ||
            string.IsNullOrEmpty(webRequest.text) ||
            !webRequest.text.Equals("ok"))
        {
            ReceiptValidated(false);
        }
        else
        {
            ReceiptValidated(true);
        }
    }

    /// <summary>
    /// On success, credits currentPurchase's quantity, queues the events and clears the pending
    /// purchase. On failure, it leaves currentPurchase set and shows a toast. In both cases it
    /// queues the event that hides the vignette.
    /// </summary>
    private void ReceiptValidated(bool validated)
    {
        if (validated)
        {
            playerStats.PremiumCurrency += currentPurchase.quantity;
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.IAP_PURCHASED, currentPurchase.ID);

            // The first-purchase event fires whenever FirstIAPPPurchased is false, and this method
            // never sets that flag.
            if (!playerStats.FirstIAPPPurchased)
            {
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.FIRST_IAP_PURCHASED, currentPurchase.ID);
            }

            // Real-money purchases are recorded with an amount of 1 rather than a price.
            AnalyticsManager.Instance.AddPurchaseEvent(currentPurchase.ID, CurrencyTypeEnum.REAL_MONEY, 1, 1);
            currentPurchase = null;
        }
        else
        {
            EtceteraAndroid.showToast("There was a problem verifying your purchase. Please contact us at support@studio.example with details of your purchase for assistance.", false);
            Debug.LogError("Receipt not validated!");
        }

        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.HIDE_VIGNETTE);
    }

    #region Good Lord What is this mess
    /// <summary>
    /// Unknown names log a warning and count as locked.
    /// </summary>
    public bool IsPowerupUnlocked(string powerupName)
    {
        if (!unlockLevelsDict.ContainsKey(powerupName))
        {
            Debug.LogWarning("There is no powerup with the given name");
            return false;
        }

        int unlockLevel = unlockLevelsDict[powerupName];
        // Unlocked once the player's level reaches the configured level; for example, an unlock
        // level of 4 is unlocked at levels 4 and higher.
        return MissionController.Instance.PlayerLevel.LevelNumber >= unlockLevel;
    }

    public bool NewUtilUnlocked()
    {
        // True only when some powerup's unlock level exactly equals the player's current level, so
        // it turns false again at the next level.
        return unlockLevelsDict.ContainsValue(MissionController.Instance.PlayerLevel.LevelNumber);
    }
    #endregion

    #region Getter

    /// <summary>
    /// A linear, case-sensitive scan by ID that logs and returns null when nothing matches; callers
    /// such as PurchasePowerUpPack then log a second error.
    /// </summary>
    public PowerUpPurchaseData GetPowerUpPurchase(string id)
    {
        foreach (PowerUpPurchaseData p in powerUpPurchasables)
        {
            if (p.ID == id)
            {
                return p;
            }
        }
        Debug.LogError(id + " does not exist!");
        return null;
    }

    public BusterBuckPurchaseData GetBusterBuckPurchase(string id)
    {
        foreach (BusterBuckPurchaseData p in busterBuckPurchasables)
        {
            if (p.ID == id)
            {
                return p;
            }
        }
        Debug.LogError(id + " does not exist!");
        return null;
    }

    public BusterBuckToPettyCashConversionData GetBusterBuckConversion(string id)
    {
        foreach (BusterBuckToPettyCashConversionData c in busterBuckConversions)
        {
            if (c.ID == id)
            {
                return c;
            }
        }
        Debug.LogError(id + " does not exist!");
        return null;
    }

    /// <summary>
    /// One ID per entry, in inspector order; the other two ID methods follow the same pattern.
    /// </summary>
    public string[] PowerUpPurchaseIds()
    {
        string[] ids = new string[powerUpPurchasables.Length];
        int i = 0;
        foreach (PowerUpPurchaseData p in powerUpPurchasables)
        {
            ids[i++] = p.ID;
        }
        return ids;
    }

    public string[] BusterBuckPurchaseIds()
    {
        string[] ids = new string[busterBuckPurchasables.Length];
        int i = 0;
        foreach (BusterBuckPurchaseData p in busterBuckPurchasables)
        {
            ids[i++] = p.ID;
        }
        return ids;
    }

    public string[] BusterBuckConversionIds()
    {
        string[] ids = new string[busterBuckConversions.Length];
        int i = 0;
        foreach (BusterBuckToPettyCashConversionData c in busterBuckConversions)
        {
            ids[i++] = c.ID;
        }
        return ids;
    }
    #endregion

    #region private

    /// <summary>
    /// Each category keeps its current values when its key has no data in the configuration.
    /// </summary>
    private void UpdatePurchasables()
    {
        UpdatePowerUps();
        UpdateBusterBuckConversions();
        UpdateBusterBuckPacks();
    }

    /// <summary>
    /// Each value must be "quantity,cost,displayName". For example, "5,20,Five Pack" sets quantity
    /// 5, cost 20 and the name; a number that does not parse leaves that field unchanged.
    /// </summary>
    private void UpdatePowerUps()
    {
        JSONObject powerUps = AnalyticsManager.GetItemParams(AB_POWERUP_PACKS_KEY);

        if (powerUps == null)
        {
            Debug.LogWarning("No powerup data exists.");
            return;
        }

        foreach (PowerUpPurchaseData powerUp in powerUpPurchasables)
        {
            JSONObject multipartVal = powerUps.GetField(powerUp.ID);

            if (multipartVal == null)
            {
                // This powerup doesn't exist in the config so we'll be leaving it with default values
                continue;
            }

            string multipart = JSONObject.GetString(multipartVal);

            string[] args = multipart.Split(',');

            // We expect there to always be 3 parts
            if (args.Length != 3)
            {
                continue;
            }
            int result;
            bool success = int.TryParse(args[0], out result);
            if (success)
            {
                // Clamping between 1 and the value itself raises zero or negatives to 1 and leaves
                // the rest unchanged, so -3 becomes 1 and 7 stays 7.
                powerUp.quantity = Mathf.Clamp(result, 1, result);
            }

            success = int.TryParse(args[1], out result);
            if (success)
            {
                powerUp.cost = Mathf.Clamp(result, 1, result);
            }

            // The name is taken as written, including any space after the comma; this is also why
            // a name that contains a comma fails the three-part check.
            powerUp.displayName = args[2];
        }
    }

    /// <summary>
    /// Each value must be "busterBuckQuantity,pettyCashQuantity"; for example, "10,500" sets a cost
    /// of 10 and a payout of 500, each floored at 1.
    /// </summary>
    private void UpdateBusterBuckConversions()
    {
        JSONObject conversions = AnalyticsManager.GetItemParams(AB_BUSTER_BUCK_CONVERSION_KEY);

        if (conversions == null)
        {
            Debug.LogWarning("No conversion data exists.");
            return;
        }

        foreach (BusterBuckToPettyCashConversionData conversion in busterBuckConversions)
        {
            JSONObject multipartVal = conversions.GetField(conversion.ID);

            if (multipartVal == null)
            {
                // This conversion doesn't exist in the config so we'll be leaving it with default values
                continue;
            }

            string multipart = JSONObject.GetString(multipartVal);

            string[] args = multipart.Split(',');

            // We expect there to always be 2 parts
            if (args.Length != 2)
            {
                continue;
            }
            int result;
            bool success = int.TryParse(args[0], out result);
            if (success)
            {
                conversion.busterBuckQuantity = Mathf.Clamp(result, 1, result);
            }

            success = int.TryParse(args[1], out result);
            if (success)
            {
                conversion.pettyCashQuantity = Mathf.Clamp(result, 1, result);
            }
        }
    }

    /// <summary>
    /// Each value is a single integer quantity, floored at 1; a value that does not parse leaves
    /// the quantity unchanged.
    /// </summary>
    private void UpdateBusterBuckPacks()
    {
        JSONObject packs = AnalyticsManager.GetItemParams(AB_BUSTER_BUCK_PACKS_KEY);

        if (packs == null)
        {
            Debug.LogWarning("No buster buck data exists.");
            return;
        }

        foreach (BusterBuckPurchaseData pack in busterBuckPurchasables)
        {
            JSONObject multipartVal = packs.GetField(pack.ID);

            if (multipartVal == null)
            {
                // This pack doesn't exist in the config so we'll be leaving it with default values
                continue;
            }

            string multipart = JSONObject.GetString(multipartVal);
            int result;
            bool success = int.TryParse(multipart, out result);
            if (success)
            {
                pack.quantity = Mathf.Clamp(result, 1, result);
            }
        }
    }

    #endregion

    #region AndroidIAP

    /// <summary>
    /// Runs once from Awake; cancelled purchases go to the same handler as failed ones, so both
    /// show the same toast and hide the vignette.
    /// </summary>
    private void InitializeIAPsPlayStore()
    {
        // pass in the encoded public key
        IABAndroid.init("YOUR_PLAY_STORE_PUBLIC_KEY");

        // Listeners for all the purchase events
        IABAndroidManager.billingSupportedEvent += IABBillingSupported;
        IABAndroidManager.purchaseSucceededEvent += IABPurchaseSuccessful;
        IABAndroidManager.purchaseSignatureVerifiedEvent += IABPurchaseVerified;
        IABAndroidManager.purchaseFailedEvent += IABPurchaseFailed;
        IABAndroidManager.purchaseCancelledEvent += IABPurchaseFailed;
    }

    /// <summary>
    /// Until this reports true, PurchaseBusterBuckPack only shows the unsupported toast.
    /// </summary>
    private void IABBillingSupported(bool isSupported)
    {
        playStoreIAPSupported = isSupported;

        if (!isSupported)
        {
            Debug.LogWarning("Billing not supported on device");
            EtceteraAndroid.showToast("Billing is not supported on this device.", false);
        }
    }

    private void IABPurchaseFailed(string itemID, string payload)
    {
        Debug.LogWarning("ERROR purchasing IAB - " + itemID + " payload: " + payload);
        EtceteraAndroid.showToast("There was a problem purchasing. Please try again later.", false);

        // hide the input blocker
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.HIDE_VIGNETTE);
    }

    /// <summary>
    /// Only logs; the credit waits for the signature-verified event.
    /// </summary>
    private void IABPurchaseSuccessful(string productIdentifier, string payload)
    {
        Debug.Log("IABPurchaseSuccessful :" + productIdentifier + " payload" + payload);
    }

    private void IABPurchaseVerified(Hashtable table)
    {
        Debug.Log("IABPurchaseVerified");

        // The raw signed data (receipt) and the signature to send to our server for verification
        StartCoroutine(VerifyReceipt((string)table["signedData"], (string)table["signature"]));
    }

    /// <summary>
    /// The first parameter receives the signed data and is posted as "data", while the second
    /// receives the signature and is posted as "receipt".
    /// </summary>
    IEnumerator VerifyReceipt(string productIdentifier, string receipt)
    {
        var form = new WWWForm();
        form.AddField("receipt", receipt);
        form.AddField("data", productIdentifier);

        var verify = new WWW(androidReceiptVerificationServer, form);

        yield return verify;

        // A network error, an empty body or any text other than exactly "ok" all count as a failed
        // check.
        if (verify.error != null ||
            string.IsNullOrEmpty(verify.text) ||
            !verify.text.Equals("ok"))
        {
            Debug.LogError("Receipt server response = '" + verify.text + "' and '" + ((verify.error != null) ? verify.error : string.Empty) + "'");
            ReceiptValidated(false);
        }
        else
        {
            ReceiptValidated(true);
        }
    }


    /// <summary>
    /// Returns the productId of the first entry in the response's "orders" array, which must hold
    /// at least one entry.
    /// </summary>
    private string ParseJSONResponse(string jsonResponse)
    {
        JSONObject obj = new JSONObject(jsonResponse);
        JSONObject orderObj = obj.GetField("orders");
        JSONObject order = orderObj.list[0] as JSONObject;
        return JSONObject.GetString(order.GetField("productId"));
    }

    #endregion

    #region Analytics Serializables 

    [System.Serializable]
    public class PowerUpPurchaseData 
    {
        public string ID = string.Empty;

        public string powerUpName = string.Empty;

        public string displayName = string.Empty;

        public int quantity = 0;

        public int cost;

        /// <summary>
        /// True while the player's level is below UnlockLevel; this needs Instance set and
        /// powerUpName present in the unlock table, or the lookup throws.
        /// </summary>
        public bool Locked
        {
            get
            {
                return MissionController.Instance.PlayerLevel.LevelNumber < UnlockLevel;
            }
        }

        public int UnlockLevel
        {
            get
            {
                return PurchasableManager.Instance.unlockLevelsDict[powerUpName];
            }
        } 
    }

    [System.Serializable]
    public class BusterBuckPurchaseData
    {
        public string ID = string.Empty;

        public int quantity = 0;

        public string title;

        public string flavorText;
    }

    [System.Serializable]
    public class BusterBuckToPettyCashConversionData
    {
        public string ID = string.Empty;

        /// <summary>
        /// The PremiumCurrency deducted per conversion, while pettyCashQuantity is the Currency
        /// added.
        /// </summary>
        public int busterBuckQuantity = 0;

        public int pettyCashQuantity = 0;

        public string title;

        public string flavorText;
    }

    #endregion
}
