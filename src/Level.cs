/*
 * Sets up a level scene and manages its start overlay. Start loads the board, starts the game and
 * objectives and builds the objective icons. It then schedules a dark overlay and a bouncing
 * click-to-start label, both delayed by 3 s, and blocks UI input for 4 s. FadeOutBlack, the
 * response to the click, is ignored while input is blocked. Once allowed, it hides the overlay and
 * slides the label away before deactivating the overlay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour
{
  public GameObject btBackToEditor;

  private void Start()
  {
    // Any dialog left open by the previous scene is closed before the board loads.
    GameUtils.CheckAndCloseModals();
    btBackToEditor.gameObject.SetActive(BoardEditor.Running);
    BoardSaveLoad.Load(CurrentLevel());
    Board.board.BoardCamera.enabled = false;
    Board.board.StartBoard();
    Board.board.StartGame();
    Board.board.Objectives.Start();
    LevelObjectives.instance.UpdateObjectives();
    LevelInterface.instance.BlackLevelStart.gameObject.SetActive(true);
    // The overlay starts fully transparent and active, then FadeInBlack darkens it after 3 s.
    LevelInterface.instance.BlackLevelStart._sprite.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    Invoke("FadeInBlack", 3f);
    LevelInterface.instance.LabelClickToStart.transform.localScale = new Vector3(0.0f, 0.0f, 1f);
    LevelInterface.instance.LabelClickToStart.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce).SetDelay(3f);
    DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in", 1f, null, 3f);
    // Input stays blocked for 4 s, longer than the 3 s intro, so FadeOutBlack cannot run before
    // the overlay has appeared.
    Main.main.SetBlockedUITickCount(4f);
    CoinBonus.CoinList.Clear();
    string eventName = "LevelStarted " + Main.main.player.Level;
    var eventData = new System.Collections.Generic.Dictionary<string, object>();
    eventData.Add("GameTime", Main.main.player.GameTime);
    Analytics.CustomEvent(eventName, eventData);
  }

  public void FadeInBlack()
  {
    LevelInterface.instance.BlackLevelStart.FadeIn();
  }

  public void FadeOutBlack()
  {
    if (Main.main.BlockedUITickCount > 0.0)
      return;
    // Cancels a fade-in still pending, so the overlay does not darken again after it is dismissed.
    CancelInvoke("FadeInBlack");
    StopCoroutine("FadeInBlack");
    DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_out");
    // The collider is turned off at once, so clicks during the fade-out do not call this again.
    LevelInterface.instance.BlackLevelStart.GetComponent<Collider>().enabled = false;
    LevelInterface.instance.BlackLevelStart.FadeOut();
    LevelInterface.instance.LabelClickToStart.transform.DOLocalMoveX(LevelInterface.instance.LabelClickToStart.transform.localPosition.x - 1000f, 0.5f).SetEase(Ease.InBack).OnComplete(DisableBlack);
  }

  public void DisableBlack()
  {
    LevelInterface.instance.BlackLevelStart.gameObject.SetActive(false);
  }

  private int CurrentLevel()
  {
    var level = Main.main.player.Level;
    // Levels past 132 wrap round to reuse the saved boards: 133 loads 1, 264 loads 132 and 265
    // loads 1.
    while (level > 132)
      level -= 132;
    return level;
  }

  private void Update()
  {
    if (!Main.main.IsCheatEnabled())
      return;
    // With cheats on, LevelGem is held at ten times EarthGem, and the N key skips the board.
    Board.board.Statistics.LevelGem = Board.board.Statistics.EarthGem * 10;
    if (!Input.GetKeyUp("n"))
      return;
    Board.board.Skip();
  }

  public void BackToEditor()
  {
    if (BoardEditor.Running)
      SceneManager.LoadScene("editor");
    else
    {
      // Outside the editor, the player is credited before leaving: next level, the completion
      // gold, the board's reward gems and 50 XP to receive, all saved before the garden loads.
      ++Main.main.player.Level;
      Main.main.player.Coin += (int) formLevelCompleted.instance.Gold;
      Main.main.player.Gem += Board.board.Statistics.RewardsGem;
      Main.main.player.XPToReceive += 50;
      Main.main.Save();
      LevelInterface.instance.BackToGarden();
    }
  }
}
