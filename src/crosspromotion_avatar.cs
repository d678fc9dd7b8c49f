/*
 * Builds one promoted-game tile from a cross_game. It fills the labels and loads the icon and
 * banner PNGs from the folder that crosspromotion_games chose. Tiles pop in one after another
 * using a shared static delay. The first tile whose banner loads becomes the selected one in
 * crosspromotion_games.
 */
using System;
using System.Collections;
using System.IO;
using DG.Tweening;
using DarkTonic.MasterAudio;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class crosspromotion_avatar : MonoBehaviour
{
    public cross_game Game;

    public Image GameImage;
    public Sprite BannerSprite;

    public TextMeshProUGUI LabelTitle;
    public RectTransform NewGame;
    public TextMeshProUGUI OffPorcentage;

    /// <summary>
    /// Shared by all tiles: each loaded banner adds 0.3 s, so tiles pop in at 0.3, 0.6, 0.9 s and
    /// so on.
    /// </summary>
    public static float Delay = 0.3f;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Configure()
    {
        this.LabelTitle.text = this.Game.Name;

        // The localized format receives the discount number. The badge's parent is hidden when the
        // discount is 0 or less.
        OffPorcentage.SetText( LocalizationManager.GetTranslation("discountporcentage"), Game.DiscountPorcentage );
        OffPorcentage.transform.parent.gameObject.SetActive( Game.DiscountPorcentage > 0 );

        NewGame.gameObject.SetActive(Game.New);

        // Both coroutines yield on their download before touching crosspromotion_games. By then
        // CreateGameListAvatars has already inserted this tile into Avatars.
        StartCoroutine(this.LoadSprite());
        StartCoroutine(this.LoadBanner());
    }

    protected IEnumerator LoadSprite()
    {
        string finalPath;

        if ( crosspromotion_games.instance.IsRunningOnMobile && crosspromotion_games.instance.CrossFromGameNotInternet )
            finalPath = Path.Combine( crosspromotion_games.instance.Folder, "iconsbanners/" ) + this.Game.AvatarImageName + ".png";
		else            
            finalPath = this.GetFilePrefix() + Path.Combine(crosspromotion_games.instance.Folder, "iconsbanners/") + this.Game.AvatarImageName + ".png";

		Debug.Log( "Loading Icon from - " + finalPath );
        var localFile = new WWW(finalPath);
        yield return localFile;
        Texture texture = localFile.texture;
        localFile.Dispose();

		if ( texture != null )
        {            
            var sprite = Sprite.Create(texture as Texture2D, new Rect(0.0f, 0.0f, texture.width, texture.height), Vector2.zero);            
            this.GameImage.sprite = sprite;
        }
    }

    private string GetFilePrefix()
    {
        return "file:///";
    }

    protected IEnumerator LoadBanner()
    {
        Debug.Log("LoadBanner - " + Game.Name + " OnMobile = " + crosspromotion_games.instance.IsRunningOnMobile);

        string finalPath;

        if ( crosspromotion_games.instance.IsRunningOnMobile && crosspromotion_games.instance.CrossFromGameNotInternet )
			finalPath = Path.Combine(crosspromotion_games.instance.Folder, "iconsbanners/") + this.Game.BannerImageName + ".png";        
        else            
            finalPath = this.GetFilePrefix() + Path.Combine( crosspromotion_games.instance.Folder, "iconsbanners/") + this.Game.BannerImageName + ".png";

		// The tile stays hidden at zero scale until its banner loads. A tile whose banner fails
		// never appears.
		this.transform.localScale = Vector3.zero;

        var localFile = new WWW(finalPath);
        yield return localFile;		
        Texture texture = localFile.texture;        

		if ( localFile.texture )
        {
            var sprite = Sprite.Create ( texture as Texture2D, new Rect(0.0f, 0.0f, texture.width, texture.height), Vector2.zero);
            this.BannerSprite = sprite;

			//DelayedCall... need to wait for update
            yield return new WaitForFixedUpdate();

			this.transform.DOScale(Vector3.one, 0.3f).SetDelay( Delay ).SetEase(Ease.OutBack);
			Delay += 0.3f;

			// The first tile to finish loading a banner is selected and shown in the large banner.
			if ( crosspromotion_games.instance.CurrentAvatar == null )
			{
				Debug.Log("Fade In Banner - " + Game.Name );

				this.OpenGameLink();
				crosspromotion_games.instance.Banner.sprite = this.BannerSprite;
				crosspromotion_games.instance.FadeInBanner();
			}
        }
        localFile.Dispose();
    }

    /// <summary>
    /// Returns null when the file is missing. The 2×2 size is replaced by the real size in
    /// LoadImage.
    /// </summary>
    public Texture2D LoadPNG(string filePath)
    {
        Texture2D tex = null;

        if (File.Exists(filePath))
        {
            Debug.Log("Load PNG from Disk : " + filePath);
            var fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }

        return tex;
    }

    public void OpenGameLink()
    {
		// Selects this tile by its position in Avatars and refreshes the banner and buttons.
		crosspromotion_games.instance.CurrentAvatarPos = crosspromotion_games.instance.Avatars.IndexOf( this );
        crosspromotion_games.instance.ShowAvatarsBanner();
    }
}
