/*
 * Runs the cross-promotion screen. It fades the panel in, restores the quality level when the
 * screen goes away, and handles contact and close buttons. It also refreshes the promoted-games
 * list from a web folder in the background. The refresh downloads games.txt, parses it, and caches
 * it with any missing icon and banner PNGs under persistentDataPath. The CrossUpdated PlayerPrefs
 * key is raised only after the whole refresh finishes, and crosspromotion_games reads that key to
 * choose between this cache and the embedded list.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class crosspromotion : MonoBehaviour
{
	public static crosspromotion instance;

	[Header("Runtime")]
	public bool Closing;
	public RectTransform Content;

	[Header("Editor")]
	public CanvasGroup CrossGroup;

	public string Email;
	public string FacebookURL;
	public string TwitterURL;
	public CanvasGroup CanvasGroup;
	/// <summary>
	/// Quality level captured in Awake and restored in OnDisable.
	/// </summary>
	private int CurrentQuality;

	[Header("Config")]
	public string UpdateUrl = "http://www.studio.example/crosspromotion/";

	private void Awake()
	{
		instance = this;				
		CurrentQuality = QualitySettings.GetQualityLevel();
		CrossGroup.alpha = 0;
		// Fades in over 1 s after a 0.5 s delay.
		CrossGroup.DOFade( 1, 1 ).SetDelay( 0.5f );
	}

	private void OnDisable()
	{
		QualitySettings.SetQualityLevel(CurrentQuality);
		instance = null;
	}

	private void Start()
	{
		// Runs on Main.main rather than on this object, so the download continues after this
		// screen is disabled.
		Main.main.StartCoroutine(UpdateCrossPromotion());
	}

	private void Update()
	{
		// Fades at 2 units per second, so a full panel disappears in 0.5 s and is then
		// deactivated.
		if ( Closing )
			CrossGroup.alpha -= Time.deltaTime * 2;

		if ( Closing && CrossGroup.alpha <= 0 )
			CrossGroup.gameObject.SetActive( false );
	}

	public void SendEmail()
	{
		SendMailCrossPlatform.SendEmail( Email, Application.productName, "" );
        MasterAudio.PlaySound("sfx-click");
	}

	public void Facebook()
	{
		Application.OpenURL( FacebookURL );
        MasterAudio.PlaySound("sfx-click");
	}

	public void Twitter()
	{
		Application.OpenURL( TwitterURL );
        MasterAudio.PlaySound("sfx-click");
	}

    public void Close()
    {
		Closing = true;
        MasterAudio.PlaySound("sfx-click");
        // The fade in Update and the scene load start together.
        Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);        
    }

	public IEnumerator UpdateCrossPromotion()
	{
        yield return new WaitForSeconds(1f);

		cross_games GamesUpdate = new cross_games();

        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "crosspromotion/"));
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "crosspromotion/iconsbanners"));

        WWW www = new WWW(UpdateUrl + "games.txt");
        yield return www;

        string _loadData = www.text;        
        // An empty body or a server 404 page counts as a failure, and any existing cache is kept.
        if ( _loadData != string.Empty && _loadData.Contains("404 Not Found") == false )            
        {
            // Clears the ready flag before overwriting the cache. If the refresh stops partway,
            // the next screen falls back to the embedded list instead of using a half-written
            // cache.
            PlayerPrefs.SetInt("CrossUpdated", 0);

            Debug.Log("Load Data from Games.txt -" + _loadData);
            JsonUtility.FromJsonOverwrite (_loadData, GamesUpdate);

            var fullPath = Path.Combine( Application.persistentDataPath, "crosspromotion/games.txt" );            
            // Saves the raw downloaded bytes, not the re-serialized object, so the cache matches
            // the server file exactly.
            File.WriteAllBytes(fullPath,www.bytes);

			foreach ( cross_game _game in GamesUpdate.Games )
			{
                var imageName = Path.Combine(Application.persistentDataPath, "crosspromotion/iconsbanners/" + _game.AvatarImageName + ".png");                
                // Images already on disk are never downloaded again. Names that resolve outside
                // the icons folder are skipped.
                if (File.Exists(imageName) == false && IsInsideIconsFolder(imageName))
                {
                    Debug.Log("Downloading - " + (this.UpdateUrl + "/iconsbanners/" + _game.AvatarImageName + ".png"));
                    WWW imageDownload = new WWW(this.UpdateUrl + "/iconsbanners/" + _game.AvatarImageName + ".png");
                    yield return imageDownload;
                    try
                    {						
                        // A failed download is silently skipped. Write exceptions are logged, so
                        // one bad image does not stop the loop.
                        if (string.IsNullOrEmpty(imageDownload.error))
                            File.WriteAllBytes(imageName, imageDownload.bytes);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("Error updating CrossPromotion - " + ex.Message);
                    }
                    imageDownload.Dispose();
                }

                imageName = Path.Combine(Application.persistentDataPath, "crosspromotion/iconsbanners/" + _game.BannerImageName + ".png");                
                if (File.Exists(imageName) == false && IsInsideIconsFolder(imageName))
                {
                    Debug.Log("Downloading - " + (this.UpdateUrl + "/iconsbanners/" + _game.BannerImageName + ".png"));
					WWW imageDownload = new WWW( this.UpdateUrl + "/iconsbanners/" + _game.BannerImageName + ".png" );
                    yield return imageDownload;
                    try
                    {
                        if (string.IsNullOrEmpty(imageDownload.error))
                            File.WriteAllBytes(imageName, imageDownload.bytes);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("Error updating CrossPromotion - " + ex.Message);
                    }
                    imageDownload.Dispose();
                }
			}

            PlayerPrefs.SetInt("CrossUpdated", 1);
            Debug.Log("CrossPromotion - Update Completed");
        }
        else
            Debug.Log("CrossPromotion - Update Failed");        
        www.Dispose();
    }

    private static bool IsInsideIconsFolder(string path)
    {
        try
        {
            // The trailing separator is normalized and then added back. This keeps a sibling
            // folder such as iconsbanners2 from passing the prefix test. Paths using ".." are
            // resolved by GetFullPath before the comparison. Any path exception counts as outside.
            var root = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "crosspromotion/iconsbanners"))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
        catch (Exception ex)
        {
            Debug.LogError("Error updating CrossPromotion - " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Scrolls the content by a fixed 50 units; Right moves it the other way.
    /// </summary>
    public void Left()
    {
        this.Content.transform.Translate(50, 0, 0);	
    }

	public void Right()
	{
        this.Content.transform.Translate(-50, 0, 0);	
	}
}
