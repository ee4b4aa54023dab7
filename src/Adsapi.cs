/*
 * Starts the Heyzap ads SDK when the component starts and shows a banner whose position and size
 * come from two inspector flags. Other code reaches it through Instance to show an interstitial or
 * to hide and reshow that banner. Awake keeps the screen awake and keeps the object across scene
 * loads.
 */
using UnityEngine;

public class Adsapi : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake with no check, so the last Adsapi to wake is the one Instance returns.
    /// </summary>
    private static Adsapi instance;
    public bool showTestMenu;
    public bool BannerOnTop = false;
    public bool SmartBanner = false;
    /// <summary>
    /// Start sets the position and size from BannerOnTop and SmartBanner, and ShowBanner reuses
    /// these same options.
    /// </summary>
    private Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();

    public static Adsapi Instance {
        get {return instance;}
    }

    void Awake() {
        instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad (this);
    }

    void Start () {
        Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        if(BannerOnTop){ showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_TOP;}else{showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;}
        if(SmartBanner){showOptions.SelectedAdMobSize = Heyzap.HZBannerShowOptions.AdMobSize.SMART_BANNER;}else{showOptions.SelectedAdMobSize = Heyzap.HZBannerShowOptions.AdMobSize.BANNER;}
        Heyzap.HZBannerAd.ShowWithOptions(showOptions);
    }

    public void HeyZapShowInterstitial () {
        Heyzap.HZInterstitialAd.Show ();
    }

    public void HideBanner () {
        Heyzap.HZBannerAd.Hide ();
    }

    public void ShowBanner() {
        Heyzap.HZBannerAd.ShowWithOptions(showOptions);
    }

    public void fATCHZapShowInterstitial () {
        Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
    }

    void OnGUI () {
        if (showTestMenu)
        {
            GUI.skin.button.fontSize = 55;
            if (GUI.Button (new Rect(20,240,400,100), "Show Test"))
            {
                Heyzap.HeyzapAds.ShowMediationTestSuite();
            }
            if (GUI.Button (new Rect(20,350,400,100), "Show Ad"))
            {
                Heyzap.HZInterstitialAd.Show();
            }
        }
    }
}
