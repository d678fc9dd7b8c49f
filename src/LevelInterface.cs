/*
 * Drives the in-level overlay: the top bar, the countdown timer, the reward counters and the menu,
 * time-over and relaxed-mode dialogs. Update refreshes the labels every frame from
 * Board.board and Main.main.player, and it runs the timed-mode countdown until time runs out.
 * Playing starts true in Start and goes false once time is over, so the time-over path runs only
 * once. RelaxedMode switches to untimed and sets Playing again to resume the level. Navigation
 * methods either reload the "level" scene through Loading or fade Black in and then load the
 * garden through the loading screen.
 */
using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class LevelInterface : MonoBehaviour
{
  /// <summary>
  /// Set in Awake; other scripts reach this overlay through it, so it assumes one instance per
  /// loaded level.
  /// </summary>
  public static LevelInterface instance;
  public tk2dCamera CameraInterface;
  public GameObject GemLabel;
  public HintArrow HintArrow;
  /// <summary>
  /// Gates the countdown in Update; cleared when time runs out and set again by RelaxedMode.
  /// </summary>
  public bool Playing;
  public GameObject TimeLeft;
  public TMPro.TextMeshPro TimeLeftLabel;
  public GameObject formLevelCompleted;
  public GameObject formMenu;
  public GameObject formTimeOver;
  public TMPro.TextMeshPro labelLevel;
  public GameObject topBar;
  public GameObject RewardCoin;
  public LabelIncreasing RewardCoinLabel;
  public LabelIncreasing RewardGemLabel;
  public SpriteFadeInOut Black;
  public SpriteFadeInOut BlackLevelStart;
  public GameObject LabelClickToStart;
  public AutoShuffle AutoShuffle;

  public void Awake()
  {
    instance = this;
  }

  public void Update()
  {
    // Escape opens the menu only when no modal dialog is open, so it never stacks over another
    // dialog.
    if (GameUtils.ModalDialogs.Count <= 0 && Input.GetKeyDown(KeyCode.Escape))
      GameUtils.ShowDialog(formMenu);
    TimeLeft.gameObject.SetActive(Main.main.player.GameMode == GameMode.gmTimed);
    RewardCoinLabel.SetValue(Board.board.Statistics.RewardsCoin);
    RewardGemLabel.SetValue(Board.board.Statistics.RewardsGem);
    // The countdown runs only while playing, with no dialog open, the board in its playing state
    // and the player in timed mode.
    if (!Playing || GameUtils.ModalDialogs.Count != 0 || Board.board.Status != BoardStatus.bsPlaying || Main.main.player.GameMode != GameMode.gmTimed)
      return;
    // Remaining seconds are the limit minus whole seconds played, never below zero. For example, a
    // limit of 120 and 45.7 s played gives 120 - 45 = 75, shown as "1:15".
    int time = Mathf.Clamp(Board.board.Info.TimeLimit - (int) Board.board.Statistics.TimePlaying, 0, 999999);
    TimeSpan timeSpan = TimeSpan.FromSeconds(time);
    TimeLeftLabel.text = $"{timeSpan.Minutes}:{timeSpan.Seconds:D2}";
    // Time over also waits until Board.board.LastMovimentTickCount reaches 1, so the dialog does
    // not open while that counter is still below it.
    if (time > 0 || Board.board.LastMovimentTickCount < 1.0)
      return;
    // Cleared first so the failure event and dialog fire once, not on every later frame.
    Playing = false;
    var eventName = "LevelFailed " + Main.main.player.Level;
    var eventData = new System.Collections.Generic.Dictionary<string, object>();
    eventData.Add("time", Board.board.Statistics.TimePlaying);
    eventData.Add("movements", Board.board.Statistics.Movements);
    Analytics.CustomEvent(eventName, eventData);
    GameUtils.ShowDialog(formTimeOver);
    MasterAudio.PlaySound("Queen's Garden Halloween - MFX 2 Defeat");
  }

  public void Start()
  {
    labelLevel.SetText(LocalizationManager.GetTranslation("level"), Main.main.player.Level);
    Playing = true;
    Black.FadeOut();
  }

  public void Hide()
  {
    topBar.transform.DOLocalMoveY(1000f, 0.5f).SetEase(Ease.InQuad);
    TimeLeft.transform.DOLocalMoveY(1000f, 0.5f).SetEase(Ease.InQuad);
    MasterAudio.PlaySound("sfx_menu_out");
  }

  public void Show()
  {
    MasterAudio.PlaySound("sfx_menu_in");
    // Lifts the bar 400 units so that the tween below slides it back down to where it started,
    // then fades the board in once it arrives.
    topBar.transform.localPosition = new Vector3(topBar.transform.localPosition.x, topBar.transform.localPosition.y + 400f, topBar.transform.localPosition.z);
    topBar.transform.DOLocalMoveY(topBar.transform.localPosition.y - 400f, 1.5f).SetEase(Ease.OutExpo).OnComplete(FadeIn);
  }

  private void FadeIn()
  {
    Board.board.FadeIn();
  }

  public void RestartLevel()
  {
    Loading.instance.LoadLevel("level", LoadingStyle.ScreenLoading);
  }

  public void BackToGarden()
  {
    Black.FadeIn(LoadGarden);
  }

  private void LoadGarden()
  {
    LoadingScreenEmpty.LevelToLoad = "garden";
    SceneManager.LoadScene("loadingscreen");
  }

  public void SkipLevel()
  {
    // The level number goes up before the reload, so the "level" scene loads the next board.
    ++Main.main.player.Level;
    RestartLevel();
  }

  public void SkipLevel10()
  {
    Main.main.player.Level += 10;
    RestartLevel();
  }

  public void RelaxedMode()
  {
    // Switching to untimed mode keeps the countdown branch in Update from running again, and
    // Playing lets play go on.
    Main.main.player.GameMode = GameMode.gmUntimed;
    GameUtils.CloseDialog(formTimeOver);
    Playing = true;
  }

  public void Menu()
  {
    GameUtils.ShowDialog(formMenu);
  }

  public void Back()
  {
    GameUtils.CloseDialog(formMenu);
  }

  public void ChangeShowHelp(tk2dUIToggleButton button)
  {
    Main.main.player.ShowHelp = button.IsOn;
  }

  public void ShowOptions()
  {
    GameUtils.ShowDialog(Main.main.formOptions);
  }
}
