/*
 * Runs scene changes behind a loading screen. LoadLevel blocks UI input, closes modal dialogs and
 * fades in a black screen with a logo and progress bar. A coroutine then loads the target scene
 * asynchronously and holds activation until the bar is full and the logo has faded. Static fields
 * keep the pending level and the previous scene across loads. LoadingNow blocks overlapping loads,
 * and Update uses it to hide this object when nothing is loading.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using DG.Tweening;

using I2.Loc;

using TMPro;

public class Loading : MonoBehaviour
{
    public static Loading instance;
    public GameObject Black;
    public static string LevelToLoad = string.Empty;

    public bool LoadingNow = false;

    public static string LasttLevelLoaded = "mainmenu";

    public LoadingStyle LoadingStyle;

    public SpriteFadeInOut SpriteFadeInOutBlack;
    public SpriteFadeInOut SpriteFadeInOutLogo;

    public TextMeshPro label;

    public tk2dSlicedSprite FillBarr;

    public static bool NeedFadeIn = true;

    public string LoadingText;

    public void Awake()
    {
        // When a level is pending and this is the dedicated loading scene, loading starts right
        // away, before instance is assigned.
        if (LevelToLoad != string.Empty)
        {
            if (SceneManager.GetActiveScene().name == "loading")
            {
                LoadLevel(LevelToLoad, LoadingStyle.ScreenLoading);
            }
        }

        instance = this;

        LoadingText = LocalizationManager.GetTranslation("loading");
        label.text = LoadingText;
    }

    void OnEnable()
    {
        StartCoroutine("UpdateLabel");
    }

    void OnDisable()
    {
        StopCoroutine("UpdateLabel");
    }

    public void LoadLevel(string _name, LoadingStyle _style = LoadingStyle.ScreenLoading)
    {

        if (LoadingNow)
        {
          return;
        }

        Main.main.SetBlockedUITickCount(100f);
        GameUtils.CheckAndCloseModals();
        GameUtils.ModalDialogs.Clear();

        LevelToLoad = _name;

        // Records the scene being left, skipping the intermediate loading scene.
        if (SceneManager.GetActiveScene().name != "loading")
        {
            LasttLevelLoaded = SceneManager.GetActiveScene().name;
        }

        gameObject.SetActive(true);

        Black.SetActive(true);

        // FadeInEverything clears NeedFadeIn and LoadLevelNow sets it back, so a caller that
        // already faded in does not trigger a second fade.
        if (NeedFadeIn) 
        {
            FadeInEverything(null);
        }

        LoadingNow = true;

        StartCoroutine(LoadLevelNow(LevelToLoad,_style));
    }

    public void FadeInEverything(System.Action OnComplete)
    {
        LoadingNow = true;

        gameObject.SetActive(true);

        // Width 50 is the empty bar; a full bar is 50 + 380 = 430.
        FillBarr.dimensions = new Vector2(50, 48);

        SpriteFadeInOutBlack.FadeIn();


        SpriteFadeInOutLogo.FadeTime = 0.05f;
        SpriteFadeInOutLogo.FadeIn();

        FillBarr.color = Color.white;
        FillBarr.gameObject.SetActive(true);
        FillBarr.transform.parent.gameObject.SetActive(true);
        FillBarr.transform.parent.GetComponent<tk2dSlicedSprite>().color = new Color(1, 1, 1, 0);

        DOTween.ToAlpha(() => FillBarr.transform.parent.GetComponent<tk2dSlicedSprite>().color, x => FillBarr.transform.parent.GetComponent<tk2dSlicedSprite>().color = x, 1, 0.5f).OnComplete(
            () => 
        {
            if (OnComplete != null) OnComplete();
        }
        );
        NeedFadeIn = false;
    }

    IEnumerator LoadLevelNow(string _name, LoadingStyle _style)
    {
        FillBarr.dimensions = new Vector2(50, 48);

        yield return new WaitForSeconds(1f);

        FillBarr.gameObject.SetActive(true);
        FillBarr.transform.parent.gameObject.SetActive(true);

        AsyncOperation async = SceneManager.LoadSceneAsync(_name, LoadSceneMode.Single);

        async.allowSceneActivation = false;

        float Progress = 0;

        // Progress rises by 0.01 per step only while it is behind async.progress, which stops near
        // 0.9 while activation is held. For example, at Progress 0.5 the bar is 50 + 190 = 240
        // wide.
        while (Progress < 0.9f)
        {
            if (Progress < async.progress)
            {
              Progress += 0.01f;
            }
            FillBarr.dimensions = new Vector2(50 + 380 * Progress, 48);
            yield return new WaitForSeconds(0.01f);
        }

        // The last 0.1 fills unconditionally in about ten 0.01 s steps.
        while (Progress < 1)
        {
            Progress += 0.01f;
            FillBarr.dimensions = new Vector2(50 + 380 * Progress, 48);
            yield return new WaitForSeconds(0.01f);
        }
            
          SpriteFadeInOutLogo.FadeTime = 0.05f;
        SpriteFadeInOutLogo.FadeOut();
        

        // Copies the logo's color onto the bar background each frame, so both fade out together.
        while (SpriteFadeInOutLogo._sprite.color.a > 0)
        {
            FillBarr.transform.parent.GetComponent<tk2dSlicedSprite>().color = SpriteFadeInOutLogo._sprite.color;

            yield return new WaitForEndOfFrame();
        }

        FillBarr.transform.parent.gameObject.SetActive(false);

        yield return new WaitForEndOfFrame();

        // The new scene activates only now, after the bar and logo finish. LoadingNow and
        // NeedFadeIn are then reset, and the UI block set in LoadLevel is cleared.
        async.allowSceneActivation = true;
        LoadingNow = false;
        NeedFadeIn = true;
        Main.main.BlockedUITickCount = 0;

    }

    IEnumerator UpdateLabel()
    {
        while (true)
        {
            // Clips the last three characters of LoadingText in turn, every 0.1 s.
            label.maxVisibleCharacters = LoadingText.Length - 3;
            yield return new WaitForSeconds(0.1f);
            label.maxVisibleCharacters = LoadingText.Length - 2;
            yield return new WaitForSeconds(0.1f);
            label.maxVisibleCharacters = LoadingText.Length - 1;
            yield return new WaitForSeconds(0.1f);
            label.maxVisibleCharacters = LoadingText.Length;
            yield return new WaitForSeconds(0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Deactivating the object also stops UpdateLabel through OnDisable.
        if (!LoadingNow)
        {
            gameObject.SetActive(false);
        }
    }
}
