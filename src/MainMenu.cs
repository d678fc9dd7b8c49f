/*
 * Runs the main menu scene. Awake picks the mobile or desktop layout by publisher and hides the
 * remove-ads button once the game is unlocked. Start makes sure a player exists, then slides the
 * interface and characters up from 1200 units below and starts the bat swinging. Button handlers
 * open dialogs, and Play saves, fades to black and loads the garden through the loading screen.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class MainMenu : MonoBehaviour
{
	public	tk2dUIItem	btChangePlayer;
	public	tk2dUIItem	btOptions;
	public	tk2dUIItem	btPlay;
	public	tk2dUIItem	btQuit;
	public	GameObject	formCreatePlayer;
	public	GameObject	formPlayers;
	public	TextMeshPro	edWelcome;
	public	TextMeshPro edWelcomeMobile;
	public	GameObject	jack;
	public	GameObject	princess;
	public	GameObject	BatSprite;
	public	GameObject	interfaceBase;
	public	GameObject	interfaceBaseMobile;
    public SpriteRenderer Black;
    public formError formError;
    public GameObject btRemoveAds;

    void Awake()
    {
        Loading.LasttLevelLoaded = "mainmenu";
        if (Main.main.Config.Publisher == Publisher.GoogleAndroidFull || 
            Main.main.Config.Publisher == Publisher.GoogleAndroidFree || 
            Main.main.Config.Publisher == Publisher.AmazonAndroidFull ||
            Main.main.Config.Publisher == Publisher.AmazonAndroidFree ||
            Main.main.Config.Publisher == Publisher.iOSFull ||
            Main.main.Config.Publisher == Publisher.iOSFree)
        {
            interfaceBase.gameObject.SetActive(false);
            // For these publishers the mobile layout replaces interfaceBase and BatSprite, so the
            // animations in Start act on the mobile objects.
            interfaceBase = interfaceBaseMobile;
            interfaceBaseMobile.gameObject.SetActive(true);
            BatSprite = interfaceBaseMobile.transform.Find("Bat").gameObject;
        }
        btRemoveAds.gameObject.SetActive(!Main.main.SaveData.UnlockedGame);
    }

    public static MainMenu instance;

    void Start()
    {
        // A player named "Player(Editor)" is given an empty name, so the check below treats it
        // like having no player.
        if (Main.main.player != null)
            if (Main.main.player.Name == "Player(Editor)")
                Main.main.player.Name = string.Empty;
        MainMenuBackground.instance.FlyBat();
        instance = this;
        if (Main.main.player == null || Main.main.player.Name == string.Empty)
        {
            // With no saved players the create-player dialog opens; otherwise the first saved
            // player becomes active.
            if (Main.main.SaveData.playerList.Count == 0)
            {
                Main.main.SetBlockedUITickCount(5);
                GameUtils.ShowDialog(formCreatePlayer, 2f, 0.5f);
                Main.main.BlockedUITickCount = 2.5f;
            }
            else
                Main.main.SaveData.ActivePlayerIndex = 0;
        }
        // Each object is first moved down 1200 units; the tweens below read that moved position
        // and add 1200, returning it to its scene position. The characters rise after 1 second and
        // the interface after 1.5 seconds.
        interfaceBase.gameObject.transform.Translate(0, -1200, 0); jack.gameObject.transform.Translate(0, -1200, 0); princess.gameObject.transform.Translate(0, -1200, 0);
        interfaceBase.transform.DOLocalMoveY(interfaceBase.transform.localPosition.y + 1200, 1).SetEase(Ease.OutSine).SetDelay(1.5f);
        jack.transform.DOLocalMoveY(jack.transform.localPosition.y + 1200, 1).SetEase(Ease.OutExpo).SetDelay(1f);
        princess.transform.DOLocalMoveY(princess.transform.localPosition.y + 1200, 1).SetEase(Ease.OutExpo).SetDelay(1f);
        if (btRemoveAds.gameObject.activeSelf)
        {
            // The remove-ads button starts at zero scale and bounces in 2 seconds after Start.
            btRemoveAds.transform.localScale = Vector3.zero;
            btRemoveAds.transform.DOScale(Vector3.one, 1f).SetDelay(2f).SetEase(Ease.OutBounce);
        }
        MasterAudio.PlaySound("sfx_menu_in", 1f,null,1.5f);
        // One publisher setting hides the bat instead of animating it.
        if (Main.main.Config.Publisher == Publisher.PellaNo)
        {
            BatSprite.gameObject.SetActive(false);
        }
        else
        {
            BatSprite.transform.localEulerAngles = new Vector3(0, 0, -5);
            // The bat swings between -5 and 5 degrees, 3 seconds each way, looping forever in yoyo
            // mode.
            BatSprite.transform.DOLocalRotate(new Vector3(0, 0, 5), 3).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
        }
        Main.main.SetBlockedUITickCount(3f);
    }

    void ChangePlayer(tk2dUIItem obj)
    {
        GameUtils.ShowDialog(formPlayers);
    }

    void Quit(tk2dUIItem obj)
    {
        GameUtils.ShowDialog(Main.main.formQuitGame);
    }

    void Options(tk2dUIItem obj)
    {
        GameUtils.ShowDialog(Main.main.formOptions);
    }

    public void Play(tk2dUIItem obj)
    {
        Main.main.Save();
        Black.gameObject.SetActive(true);
        Black.color = new Color(1, 1, 1, 0);
        // The scene is loaded only in AfterFadeToBlack, once the half-second fade has finished.
        Black.DOFade(1, 0.5f).OnComplete(AfterFadeToBlack);
    }

    public void AfterFadeToBlack()
    {
        // LevelToLoad must be set before the loading screen scene is loaded.
        LoadingScreenEmpty.LevelToLoad = "garden";
        SceneManager.LoadScene("loadingscreen");
    }

    void Update()
    {
        if (Main.main.player != null)
        {
            // The welcome text is rebuilt every frame, so a change of player or language
            // shows without any extra call.
            edWelcome.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("welcome"), Main.main.player.Name);
            edWelcomeMobile.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("welcome"), Main.main.player.Name);
        }
        // Escape opens the quit dialog only when no modal dialog is open.
        if (GameUtils.ModalDialogs.Count <= 0)
            if (Input.GetKeyDown(KeyCode.Escape))
                GameUtils.ShowDialog(Main.main.formQuitGame);
    }
    
    public void CloseDialog(tk2dUIItem obj)
    {
        // Closes the most recently opened dialog; at least one dialog must be open.
        GameUtils.CloseDialog(GameUtils.ModalDialogs[GameUtils.ModalDialogs.Count-1]);
    }

    public void Extras()
    {
        GameUtils.ShowDialog(Main.main.formExtras);
    }

    public void Credits()
    {
        Loading.instance.LoadLevel("credits", LoadingStyle.ScreenLoading);
    }

    public void RemoveAds(tk2dUIItem obj)
    {
        Dialogs.ShowDialog(Main.main.formRemoveAds);
    }
}
