/*
 * Decides when to show the rating prompt and opens the right store page for the current publisher.
 * Awake loads the counters from PlayerPrefs and starts a polling coroutine. LogStart and LogEvent
 * bump a counter and call Save. Save checks the thresholds, raises NeedShowRateScreen and writes
 * everything back. Once a second, the coroutine shows formRate if the flag is up and the UI is
 * free. RateNow and the form's buttons set DontAsk, which stops any further threshold from raising
 * the flag.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateControl : MonoBehaviour
{
    public static RateControl instance;

	private const string kUniRateiOSAppStoreURLFormat = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=";
    private const string kUniRateiOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/id";
	private const string kUniRateAndroidMarketURLFormat = "market://details?id=";
	private const string kUniRateAmazonAppstoreURLFormat = "amzn://apps/android?p=";

	[Header("Runtime")]
	public int EventCount;
	public int StartCount;
	public bool DontAsk;
	public int ShowCount;
	public formRate formRate;
	public bool NeedShowRateScreen;

	[Header("Config")]
	public int EventsToShow = 10;
	public int StartsToShowFirstTime = 3;
	public int StartsToShowSecondTimeTime = 8;
	public List<string> LevelsToIgnore = new List<string>();
	public string LastVersionRated = string.Empty;
	public bool UseIgnoreLevelsList = true;

	private float iOSVersion
	{
		// Takes the major number from the OS string, so "iPhone OS 16.1" gives 16. If parsing
		// fails, TryParse leaves 0, which picks the older store URL format.
		get {	float _version = -1;
				string ver = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
                float.TryParse(ver.Split('.')[0], out _version);
				return _version;
        } }
	
	private void Awake ()
	{
		instance = this;
		// Each stored value falls back to the Inspector value when no key exists yet, such as on
		// first launch.
		EventCount = PlayerPrefs.GetInt("EventCount", EventCount);
		StartCount = PlayerPrefs.GetInt("StartCount", StartCount);
		DontAsk = PlayerPrefs.GetInt("DontAsk", DontAsk ? 1 : 0) == 1;
		ShowCount = PlayerPrefs.GetInt("ShowCount", ShowCount);
		LastVersionRated = PlayerPrefs.GetString("LastVersionRated", LastVersionRated);
		StartCoroutine(CheckRateScreen());
	}

	private IEnumerator CheckRateScreen()
	{
		while ( true )
		{
			if ( NeedShowRateScreen == true )
			{
				// The ignore list is bypassed only while UseIgnoreLevelsList is false, and it is
				// switched back on after every show.
				if ( LevelsToIgnore.Contains(SceneManager.GetActiveScene().name) == false || UseIgnoreLevelsList == false )
				{
					// Waits until no modal dialog is open and the UI is not blocked. The flag
					// stays set, so the next one-second poll tries again.
					if ( Dialogs.Modals.Count <= 0 && Main.main.BlockedUITickCount <= -1 )
					{
						UseIgnoreLevelsList = true;
						formRate.Show();
						NeedShowRateScreen = false;
					}
				}
			}

			yield return new WaitForSeconds(1);	
		}				
	}

	private void Start ()
	{
		return;
	}

	private void Update ()
	{
		if (Application.isEditor && Input.GetKeyDown(KeyCode.R))
			formRate.Show();
	}

	internal static void LogStart()
	{
		if (instance)
		{
			instance.StartCount++;
			instance.Save();
		}
	}

	internal static void LogEvent()
	{
		if (instance)
		{
			instance.EventCount++;
			instance.Save();
		}
	}

	/// <summary>
	/// Only one trigger fires per call, and the event check wins. Example with the defaults: the
	/// third start while ShowCount is 0 resets StartCount and shows the prompt. After that, every
	/// eighth start shows it again. Counters are still persisted when DontAsk is set.
	/// </summary>
	public void Save()
	{
		if (DontAsk == false)
		{
			if (EventCount == EventsToShow)
			{
				EventCount = 0;
				NeedShowRateScreen = true;
			}
			else if (StartCount >= StartsToShowFirstTime && ShowCount == 0)
			{
				StartCount = 0;
				ShowCount++;
				NeedShowRateScreen = true;
			}
			else if (StartCount >= StartsToShowSecondTimeTime && ShowCount > 0)
			{
				StartCount = 0;
				ShowCount++;
				NeedShowRateScreen = true;
			}
		}

		PlayerPrefs.SetInt("EventCount", EventCount);
		PlayerPrefs.SetInt("StartCount", StartCount);
		PlayerPrefs.SetInt("DontAsk", DontAsk ? 1 : 0);
		PlayerPrefs.SetInt("ShowCount", ShowCount);
		PlayerPrefs.SetString("LastVersionRated", LastVersionRated);
	}

	public static void RateNow()
	{
		// The app ID only matters on the iOS branches below; other publishers use
		// Application.identifier.
		var appID = Main.main.Config.Publisher == Publisher.iOSFree ? Main.main.Config.iOSAppIDFree : Main.main.Config.iOSAppIDFull;
			
		if (Main.main.Config.Publisher == Publisher.iOSFree || Main.main.Config.Publisher == Publisher.iOSFull)
		{			
            var url = instance.iOSVersion >= 7 ? kUniRateiOS7AppStoreURLFormat + appID : kUniRateiOSAppStoreURLFormat + appID;                        
			Debug.Log("Rate iOS - " + url);
			Application.OpenURL(url);
		}

		if (Main.main.Config.Publisher == Publisher.GoogleAndroidFree || Main.main.Config.Publisher == Publisher.GoogleAndroidFull)
		{					
			Application.OpenURL(kUniRateAndroidMarketURLFormat + Application.identifier);
		}

		if (Main.main.Config.Publisher == Publisher.AmazonAndroidFree || Main.main.Config.Publisher == Publisher.AmazonAndroidFull)
		{
			Application.OpenURL(kUniRateAmazonAppstoreURLFormat + Application.identifier);
		}

		if (Main.main.Config.Publisher == Publisher.WindowsStore)
		{
		}

        // Rating on any publisher, including one with no URL, stops future prompts. instance must
        // exist here.
        instance.DontAsk = true;
        instance.Save();
    }
    
    public static void ShowMoreGames()
    {
        switch (Main.main.Config.Publisher)
		{
			case Publisher.WindowsStore:
				Application.OpenURL("ms-windows-store://publisher/?name=Example Studio");
				break;

			case Publisher.GoogleAndroidFree:
			case Publisher.GoogleAndroidFull:
      			Application.OpenURL ("market://search?q=pub:Example Studio");
				break;

      		case Publisher.AmazonAndroidFree:
      		case Publisher.AmazonAndroidFull:
				Application.OpenURL (kUniRateAmazonAppstoreURLFormat+Application.identifier+"&showAll=1");
				break;
			
			case Publisher.iOSFree:
			case Publisher.iOSFull:
				Application.OpenURL("https://itunes.apple.com/developer/example-studio/id000000000");
				break;

			default:
				Application.OpenURL("http://www.studio.example");
				break;
        }
    }
}
