/*
 * Handles the buttons of the extras dialog: the privacy page, credits, the store listing for the
 * build's publisher, the social page, the rating prompt and closing the dialog.
 */
using UnityEngine;

public class formExtras : MonoBehaviour
{
    public GameObject btFacebook;
    public GameObject btRate;
    public GameObject btMoreGames;

    /// <summary>
    /// The social and rating buttons appear only on mobile platforms, and the more-games button is
    /// hidden when the publisher is Steam.
    /// </summary>
    void Start()
    {
        btFacebook.gameObject.SetActive(Application.isMobilePlatform);
        btRate.gameObject.SetActive(Application.isMobilePlatform);
        btMoreGames.gameObject.SetActive(!(Main.main.Config.Publisher == Publisher.Steam));
    }

    void Update()
    {

    }

    public void Privacy()
    {
        Application.OpenURL("http://www.placeholderstudio.example/privacy/");
    }

    public void Credits()
    {
        // Saves first, because loading the credits scene leaves the current one.
        Main.main.Save();
        Loading.instance.LoadLevel("credits", LoadingStyle.ScreenLoading);
    }

    public void CloseExtras()
    {
        // Closes the dialog held by Main.main, not this object directly.
        GameUtils.CloseDialog(Main.main.formExtras);
    }

    public void MoreGames()
    {
        // Opens the store listing that matches the configured publisher. Free and full builds of
        // the same store share one link, and any other publisher, Steam included, gets the general
        // website.
        switch (Main.main.Config.Publisher)
        {
            case Publisher.WindowsStore:
                Application.OpenURL("ms-windows-store://publisher/?name=Placeholder Studio");
                break;
            case Publisher.GoogleAndroidFree:
            case Publisher.GoogleAndroidFull:
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Placeholder+Studio");
                break;
            case Publisher.AmazonAndroidFree:
            case Publisher.AmazonAndroidFull:
                Application.OpenURL("https://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Placeholder%20Studio&node=2350149011");
                break;
            case Publisher.iOSFree:
            case Publisher.iOSFull:
                Application.OpenURL("https://itunes.apple.com/br/developer/placeholder-studio/id000000000");
                break;
            default:
                Application.OpenURL("http://www.placeholderstudio.example");
                break;
        }
    }

    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/placeholderstudio/");
    }

    public void RateUs()
    {
        RateControl.RateNow();
    }
}
