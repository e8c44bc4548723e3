/*
 * Grants a one-time premium-currency bonus for visiting a social page. The first click for a given
 * bonus type adds busterBuckBonus, stores the claimed flag, saves the player and activates the
 * check mark. Start shows the check mark for bonuses already claimed. Every click, claimed or not,
 * opens the web view, logs an analytics event and increments the click count.
 */
using UnityEngine;

public class SocialBusterBucksButton : MonoBehaviour {

    private const string ACTIVE_CHECKMARK = "gb_settings_checkmarkactive";

    [SerializeField]
    private UISprite checkmark;

    [SerializeField]
    private string webPage = "http://www.facebook.com/examplestudio";
    [SerializeField]
    private PlayerStats.SocialMediaBonuses socialMediaBonus = PlayerStats.SocialMediaBonuses.FACEBOOK;
    [SerializeField]
    private int busterBuckBonus = 100;
    [SerializeField]
    private string popupMessage = string.Empty;

    private PlayerStats player;

    protected void Start() {
        player = PlayerStats.Instance;
        if (player.GetSocialMediaBonusBool((int)socialMediaBonus)) {
            checkmark.spriteName = ACTIVE_CHECKMARK;
        }
    }

    protected void OnClick() {
        // The stored flag makes the reward one-time per bonus type across sessions.
        if (!player.GetSocialMediaBonusBool((int)socialMediaBonus)) {
            player.PremiumCurrency += busterBuckBonus;
            player.SetSocialMediaBonusBool((int)socialMediaBonus, true);
            player.Save();
            checkmark.spriteName = ACTIVE_CHECKMARK;
        }
        EtceteraAndroid.showWebView(webPage);
        AnalyticsManager.Instance.LogCommunityEvent(socialMediaBonus.ToString());
        player.IncrementSocialMediaButtonClickCount(socialMediaBonus);
    }

    private void DismissedWebPage() {
        
    }
}
