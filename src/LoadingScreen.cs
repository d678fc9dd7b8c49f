/*
 * Runs the loading scene from intro to scene change. On enable it shows a localized loading label
 * and a random tip. Start fades an image in and out, then slides the logo away and the bar into
 * view, and starts the coroutine that loads either the cross-promotion scene or the main menu. The
 * coroutine holds the new scene back, eases a shown progress value toward the real one, resizes
 * the bar and swaps hint texts, then sets LoadingCompleted. Update then waits for a click before
 * letting the scene activate.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public SpriteFadeInOut Black;
    public tk2dSlicedSprite FillBarr;
    public TextMeshPro labelLoading;
    public TextMeshPro labelHint;
    /// <summary>
    /// Set once the load is held at 0.9. Update reads it to accept the activating click and clears
    /// it, so only one click counts.
    /// </summary>
    public bool LoadingCompleted;
    public GameObject LoadingBar;
    public GameObject Logo;
    private AsyncOperation async;
    public SpriteRenderer TorraVio;

    public static string LevelToLoad = string.Empty;
    public static LoadingScreen instance;

    public GameObject BatSprite;

    public void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        labelLoading.text = LocalizationManager.GetTranslation("loading");
        // Random.Range with integers excludes the upper bound, so the key is tip1 to tip6.
        labelHint.text = LocalizationManager.GetTranslation("tip" + Random.Range(1, 7));
    }

    void Start()
    {
        // The black fade-out runs only off mobile platforms.
        if (!Application.isMobilePlatform)
        {
            Black.gameObject.SetActive(true);
            Black.FadeOut();
        }

        // The bar starts at width 50, and the load coroutine grows it toward 300.
        FillBarr.dimensions = new Vector2(50, 48);
        Main.main.FinishLoading();

        BatSprite.transform.localEulerAngles = new Vector3(0, 0, -5);
        BatSprite.transform.DOLocalRotate(new Vector3(0, 0, 5), 3).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);

        // Bar and logo start off-screen. The relative moves below bring the bar back up by 200 and
        // send the logo down by 500.
        LoadingBar.transform.Translate(0, -200, 0);
        Logo.transform.Translate(0, 500, 0);

        TorraVio.color = new Color(1, 1, 1, 0);
        // The image fades in over 1 s. A second tween waits 2.5 s and fades it out over 0.5 s, so
        // the bar and logo move at about 3 s.
        DOTween.ToAlpha(() => TorraVio.color, x => TorraVio.color = x, 1, 1f);
        DOTween.ToAlpha(() => TorraVio.color, x => TorraVio.color = x, 0, 0.5f).SetDelay(2.5f).OnComplete(() =>
        {
            Logo.transform.DOLocalMoveY(-500, 0.5f).SetRelative();
            // The four mobile store editions load the cross-promotion scene, and every other
            // publisher loads the main menu.
            if (Main.main.Config.Publisher == Publisher.GoogleAndroidFree ||
                Main.main.Config.Publisher == Publisher.GoogleAndroidFull ||
                Main.main.Config.Publisher == Publisher.iOSFree ||
                Main.main.Config.Publisher == Publisher.iOSFull)
            {
                LoadingBar.transform.DOLocalMoveY(200, 0.5f).SetRelative().OnComplete(() =>
                {
                    StartCoroutine(LoadLevelWithProgress("crosspromotion"));
                }).SetEase(Ease.OutBack);
            }
            else
            {
                LoadingBar.transform.DOLocalMoveY(200, 0.5f).SetRelative().OnComplete(() =>
                    {
                        StartCoroutine(LoadLevelWithProgress("mainmenu"));
                    }
                ).SetEase(Ease.OutBack);
            }
        });
    }

    public IEnumerator LoadLevelWithProgress(string nametoload) {
        Debug.Log("Starting Async Loading of Main Menu...");

        // The cross-promotion scene replaces this one, while the main menu loads additively
        // alongside it.
        if (nametoload == "crosspromotion") {
            async = SceneManager.LoadSceneAsync(nametoload, LoadSceneMode.Single);
        }
        else {
            async = SceneManager.LoadSceneAsync(nametoload, LoadSceneMode.Additive);
        }

        // With activation held back, Unity stops reporting progress at 0.9. That is why the loop
        // ends there and the last step waits for a click.
        async.allowSceneActivation = false;
        var progressReal = 0f;
        while (progressReal < 0.9f)
        {
            // The shown value climbs at most 0.01 per 0.01 s step toward the real progress, so
            // filling the bar takes at least about 90 steps.
            if (progressReal < async.progress)
            {
                progressReal += 0.01f;
            }

            if (progressReal < 0.25f)
            {
                labelHint.text = LocalizationManager.GetTranslation("loading1");
            }
            else if (progressReal < 0.5f)
            {
                labelHint.text = LocalizationManager.GetTranslation("loading2");
            }
            else if (progressReal < 0.75f)
            {
                labelHint.text = LocalizationManager.GetTranslation("loading3");
            }
            else
            {
                labelHint.text = LocalizationManager.GetTranslation("loading4");
            }

            // Width is 50 + 250 × (progress + 0.1). At 0.4 that is 50 + 125 = 175, and near 0.9 it
            // reaches 300.
            FillBarr.dimensions = new Vector2(50 + (250 * (progressReal + 0.1f)), 48);

            yield return new WaitForSeconds(0.01f);
        }

        FillBarr.dimensions = new Vector2(50 + 250, 48);
        LoadingCompleted = true;
        labelLoading.text  = LocalizationManager.GetTranslation("clicktocontinue");
        labelHint.gameObject.transform.DOScale(Vector3.zero, 1f).SetEase(Ease.InElastic);
        MasterAudio.PlaySound("sfx_menu_out");

        // Needs MainMenuBackground.instance, which that component sets in its Awake.
        MainMenuBackground.instance.FlyBat();

        MasterAudio.PlaySound("sfx_bat");
    }

    void Update()
    {
        if (LoadingCompleted) {
            if (Input.GetMouseButton(0)) {
                LoadingCompleted = false;
                async.allowSceneActivation = true;
                MasterAudio.PlaySound("sfx_menu_out");
                LoadingBar.transform.DOLocalMoveY(-500, 0.5f).SetRelative().SetEase(Ease.InBack);
            }
        }
    }
}
