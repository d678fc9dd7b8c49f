/*
 * Defines the serializable game-list data and the screen that shows it. Start picks a source in
 * order: the web-updated cache once its CrossUpdated flag is set, then the embedded
 * StreamingAssets list, otherwise the main menu. LoadGames reads the JSON into Games.
 * CreateGameListAvatars then spawns one crosspromotion_avatar per game that lists the current
 * publisher. CurrentAvatarPos and CurrentAvatar are shared with the tiles and drive which banner
 * and which action button are shown.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class cross_game_platform
{
    public Publisher GamePlatform = Publisher.GoogleAndroidFree;
    public string Link = "http://www.games.example";
    public bool Free = true;
}

[Serializable]
public class cross_game
{
    public cross_game(string _name, string _avatarimagename, bool _new, int _discountporcentage)
    {
		this.Name = _name;
		this.AvatarImageName = _avatarimagename;
		this.New = _new;
        this.DiscountPorcentage = _discountporcentage;
        // Every constructed game starts with one default platform entry.
        this.Platforms.Add(new cross_game_platform());
    }

    public bool HavePlatform( Publisher _platform )
    {
        foreach (var item in Platforms)
        {
            if ( item.GamePlatform == _platform )
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the link of the first platform entry matching the current publisher, or DefaultLink
    /// if none matches.
    /// </summary>
    public string GetLink()
    {
        foreach (var item in Platforms)
        {
            if ( item.GamePlatform == Main.main.Config.Publisher )
            {
                return item.Link;
            }
        }

        return DefaultLink;
    }

    /// <summary>
    /// A game with no entry for the current publisher counts as free.
    /// </summary>
    public bool IsFree()
    {
        foreach (var item in Platforms)
        {
            if (item.GamePlatform == Main.main.Config.Publisher)
            {
                return item.Free;
            }
        }

        return true;
    }

    public string AvatarImageName;
    public string BannerImageName;
    public int DiscountPorcentage;
	public string DefaultLink = "http://www.games.example";
    public string Name;
    public bool New;
    public List<cross_game_platform> Platforms = new List<cross_game_platform>();
}

[Serializable]
public class cross_games
{
    public List<cross_game> Games = new List<cross_game>();

    public void Add(cross_game _game)
    {
        Games.Add(_game);
    }
}

public class crosspromotion_games : MonoBehaviour
{
    public static crosspromotion_games instance;

    [Header("Runtime")]
    public List<crosspromotion_avatar> Avatars = new List<crosspromotion_avatar>();
    public string CurrentGameName;
    public cross_games Games = new cross_games();

    public Image Banner;
    public RectTransform btMoreInfo;
    public RectTransform btPlayFree;
    public RectTransform btPlayNow;
    public Transform GamesArea;

    public bool CrossFromGameNotInternet;
    public bool IsRunningOnMobile;
    public string Folder;
   
    public int CurrentAvatarPos = -1;
    public crosspromotion_avatar CurrentAvatar;

    public void Awake()
    {
        instance = this;
    }

    public void OnDisable()
    {
        instance = null;
    }

    private void Start()
    {        
        string fileEmbedded;
        fileEmbedded = Path.Combine(Application.streamingAssetsPath, "crosspromotion/") + "games.txt";

        string fileWebUpdate;
        fileWebUpdate = Path.Combine(Application.persistentDataPath, "crosspromotion/games.txt");

        if (PlayerPrefs.GetInt("CrossUpdated", 0) == 1 && File.Exists(fileWebUpdate))
        {
            Folder = Path.GetDirectoryName(fileWebUpdate);
            CrossFromGameNotInternet = false;
            StartCoroutine(this.LoadGames(fileWebUpdate));
        }
        else if (File.Exists(fileEmbedded) || fileEmbedded.Contains("://") || fileEmbedded.Contains("jar:") )
        {
            IsRunningOnMobile = fileEmbedded.Contains("://") || fileEmbedded.Contains("jar:");
            CrossFromGameNotInternet = true;
            this.Folder = Path.GetDirectoryName(fileEmbedded);
            StartCoroutine(this.LoadGames(fileEmbedded));
        }
        else
		  Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);
    }

    public void FadeInBanner()
    {
        Banner.color = new Color(1, 1, 1, 0);
        Banner.DOFade(1, 1);
    }

    private IEnumerator LoadGames(string gamesList)
    {
        string loadData;

        if (gamesList.Contains("://") || gamesList.Contains("jar:"))
        {
            WWW www = new WWW(gamesList);

            yield return www;

            loadData = www.text;
        }
        else
            loadData = File.ReadAllText(gamesList);        

        // Games is overwritten in place. Entries come only from the JSON.
        JsonUtility.FromJsonOverwrite(loadData, this.Games);
        this.CreateGameListAvatars();
    }

    private void CreateGameListAvatars()
    {
        var _avatarsShown = 0;

        // The seed is the current millisecond, so only 0–999.
        UnityEngine.Random.InitState( System.DateTime.Now.Millisecond );

        GameUtils.Shuffle(this.Games.Games);

		GameUtils.Sort( Games.Games, x => x.New );

		// Walks backwards and inserts at 0, so Avatars keeps the same order as the shuffled and
		// sorted list, skipping games without the current publisher.
		for (int i = Games.Games.Count - 1; i >= 0; --i)
        {
            var item = Games.Games[i];
            if (item.HavePlatform(Main.main.Config.Publisher))
            {
                var avatar = ((GameObject)Instantiate(Resources.Load("Avatar"), this.GamesArea)).GetComponent<crosspromotion_avatar>();
                avatar.name = item.Name;
                avatar.Game = item;
                avatar.transform.localPosition = Vector3.zero;
                avatar.Configure();

                Avatars.Insert(0, avatar);
                _avatarsShown++;
            }
			
			// The scroll area is 180 units per shown tile but never under 946. For example, 3
			// tiles give 946 and 7 give 1260.
			this.GamesArea.GetComponent<RectTransform>().sizeDelta = new Vector2 ( Mathf.Max ( 946, _avatarsShown * 180 ), this.GamesArea.GetComponent<RectTransform>().sizeDelta.y );
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Wraps around: with 4 tiles, Left from 0 goes to 3, and Right from 3 goes to 0.
    /// </summary>
    public void Left()
    {
		CurrentAvatarPos--;

		if ( CurrentAvatarPos < 0 )
			CurrentAvatarPos = Avatars.Count - 1;

		this.ShowAvatarsBanner();
    }

    public void Right()
    {
        CurrentAvatarPos++;

		if ( CurrentAvatarPos > Avatars.Count - 1 )
			CurrentAvatarPos = 0;

        this.ShowAvatarsBanner();
    }

    public void ShowAvatarsBanner()
    {
        if (this.Avatars.Count > 0)
        {
            CurrentAvatar = Avatars[CurrentAvatarPos];
            this.Banner.sprite = CurrentAvatar.BannerSprite;
        }
        else
            return;

        // Exactly one button is visible. Play Now shows for this game itself, Play Free for a free
        // game, and More Info otherwise.
        this.btPlayFree.gameObject.SetActive( SameName() == false && CurrentAvatar.Game.IsFree() );
        this.btMoreInfo.gameObject.SetActive( SameName() == false && CurrentAvatar.Game.IsFree() == false);
        this.btPlayNow.gameObject.SetActive( SameName() );
    }

    public bool SameName()
    {
        // Also matches names where the product name's " -" is written as ":", so "Game - Two"
        // matches "Game: Two".
        return CurrentAvatar.Game.Name == Application.productName || CurrentAvatar.Game.Name == Application.productName.Replace(" -", ":");
    }

	public void PlayItFree()
	{
		// With no tile selected yet, the button closes the screen instead.
		if (CurrentAvatar != null )
			Application.OpenURL ( CurrentAvatar.Game.GetLink() );
		else
			crosspromotion.instance.Close();
	}
}
