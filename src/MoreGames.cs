/*
 * Drives a button that opens the game's page on the store matching the build's publisher, and for
 * BigFish the page in the configured language. Awake hides the button's grandparent object in
 * BigFish builds whose link for that language is empty. Click chooses the URL by publisher and
 * language, opens it with the system handler, and then logs a MoreGames analytics event named
 * after this object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class MoreGames : MonoBehaviour {
    /// <summary>
    /// Store links filled in the inspector. The BigFish ones have one link per language.
    /// </summary>
    public string BigFishLink;
    public string BigFishLinkDE;
    public string BigFishLinkES;
    public string BigFishLinkFR;
    public string BigFishLinkPT;
    public string BigFishLinkNL;
    public string BigFishLinkIT;
    public string GameHouseLink;
    public string IWINLink;
    public string MacGameStoreLink;
    public string MacAppStoreLink;
    public string IOSLink;
    public string AndroidLink;
    public string AndroidAmazonLink;

    void Awake() {
        // Only BigFish builds change visibility. The grandparent object is shown or hidden by
        // whether the link for the set language is non-empty.
        if (Main.main.Config.Publisher == Publisher.BigFish) {
            // AutoDetect and unlisted languages leave visibility as it is.
            switch (Main.main.Config.GameLanguage) {
                case GameLanguage.English:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLink != string.Empty);
                    break;
                case GameLanguage.French:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLinkFR != string.Empty);
                    break;
                case GameLanguage.German:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLinkDE != string.Empty);
                    break;
                case GameLanguage.Portuguese:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLinkPT != string.Empty);
                    break;
                case GameLanguage.Spanish:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLinkES != string.Empty);
                    break;
                case GameLanguage.Italian:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLinkIT != string.Empty);
                    break;
                case GameLanguage.Dutch:
                    this.transform.parent.transform.parent.gameObject.SetActive(BigFishLinkNL != string.Empty);
                    break;
            }
        }
    }

    void Start() {}

    void Update() {}

    public void Click() {
        switch (Main.main.Config.Publisher) {
            // The Default publisher opens the English BigFish link.
            case Publisher.Default:
                Application.OpenURL(BigFishLink);
                break;
            case Publisher.BigFish:
                switch (Main.main.Config.GameLanguage) {
                    // AutoDetect opens nothing but still reaches the analytics event.
                    case GameLanguage.AutoDetect:
                        break;
                    case GameLanguage.English:
                        Application.OpenURL(BigFishLink);
                        break;
                    case GameLanguage.French:
                        Application.OpenURL(BigFishLinkFR);
                        break;
                    case GameLanguage.German:
                        Application.OpenURL(BigFishLinkDE);
                        break;
                    case GameLanguage.Portuguese:
                        Application.OpenURL(BigFishLinkPT);
                        break;
                    case GameLanguage.Spanish:
                        Application.OpenURL(BigFishLinkES);
                        break;
                    case GameLanguage.Italian:
                        Application.OpenURL(BigFishLinkIT);
                        break;
                    case GameLanguage.Dutch:
                        Application.OpenURL(BigFishLinkNL);
                        break;
                    // Throwing here skips the analytics event as well.
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                break;
            case Publisher.GameHouse:
                Application.OpenURL(GameHouseLink);
                break;
            case Publisher.IWIN:
                Application.OpenURL(IWINLink);
                break;
            case Publisher.MacAppStore:
                Application.OpenURL(MacAppStoreLink);
                break;
            case Publisher.Intenium:
                Application.OpenURL(MacGameStoreLink);
                break;
            // Both iOS editions share one link.
            case Publisher.iOSFree:
            case Publisher.iOSFull:
                Application.OpenURL(IOSLink);
                break;
            case Publisher.GoogleAndroidFull:
                Application.OpenURL(AndroidLink);
                break;
            case Publisher.AmazonAndroidFull:
                Application.OpenURL(AndroidAmazonLink);
                break;
            // Publishers without a case, such as the free Android edition, throw before any URL
            // opens or any event is logged.
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        // The event records which button was used, by GameObject name.
        Analytics.CustomEvent("MoreGames", new Dictionary<string, object> {
            {
                "Game", name
            }
        });
    }
}
