/*
 * Shows one-time tutorial dialogs during play. FixedUpdate waits until help is on, the board is
 * playing, no dialog is open and the start overlay is gone. After 2 s of such time it shows the
 * first tutorial not yet seen that fits the current level or a Gerou flag. The player's Messages
 * flag is set before each dialog shows, so every tutorial appears once per player. Opening a
 * dialog makes ModalDialogs non-empty, which stops further checks until CloseTutorial closes it,
 * resets the timer and saves the flags. Tutorials that share a level therefore appear one after
 * another, 2 s apart.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class LevelTutorial : MonoBehaviour
{
  /// <summary>
  /// Static list of TutoritalItem elements that are enabled now; each one adds and removes itself.
  /// </summary>
  public static List<TutoritalItem> Items = new List<TutoritalItem>();
  public static LevelTutorial instance;
  public TutoritalItem ArrowObjectives;
  /// <summary>
  /// Seconds of eligible play since the last tutorial was shown or closed.
  /// </summary>
  public float TickCount;
  public tk2dSprite TutorialSprite;
  public GameObject formTutorial;
  public GameObject formTutorialImage;
  public SpeakDialog labelTutorial;
  public SpeakDialog labelTutorialImage;
  public tk2dUIToggleButton cbShowHelp;
  public tk2dUIToggleButton cbShowHelpImage;
  /// <summary>
  /// Gerou flags turn on the bat, bomb and power-up tutorials, which do not depend on the level
  /// number.
  /// </summary>
  public bool GerouBat;
  public bool GerouBomb;
  public bool GerouPowerUp;

  private void Awake()
  {
    instance = this;
    // Turning the forms on and then off runs their components' Awake once while leaving them
    // hidden.
    formTutorial.gameObject.SetActive(true);
    formTutorialImage.gameObject.SetActive(true);
    formTutorial.gameObject.SetActive(false);
    formTutorialImage.gameObject.SetActive(false);
  }

  private void Start()
  {
  }

  private void FixedUpdate()
  {
    if (!Main.main.player.ShowHelp)
      return;
    if (!Board.board.isPlaying() || !Main.main.player.ShowHelp || GameUtils.ModalDialogs.Count != 0 || LevelInterface.instance.BlackLevelStart.gameObject.activeSelf)
      return;
    TickCount += Time.fixedDeltaTime;
    // A tutorial shows only after more than 2 s of uninterrupted eligible time.
    if (TickCount <= 2.0)
      return;
    // The greeting tutorial comes first for every player. It inserts the player's name and also
    // shows the objectives arrow.
    if (!Main.main.player.Messages.tutorial_1)
    {
      Main.main.player.Messages.tutorial_1 = true;
      labelTutorial.text = string.Format(LocalizationManager.GetTranslation("tutorial_1"), Main.main.player.Name);
      ShowDialog(formTutorial.gameObject);
      ArrowObjectives.Show();
    }
    else if (!Main.main.player.Messages.tutorial_stone && Main.main.player.Level == 7)
    {
      Main.main.player.Messages.tutorial_stone = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_stone");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("rock1");
    }
    else if (!Main.main.player.Messages.tutorial_green && Main.main.player.Level == 2)
    {
      Main.main.player.Messages.tutorial_green = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_green");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("token_special_1");
    }
    else if (!Main.main.player.Messages.tutorial_pink && Main.main.player.Level == 3)
    {
      Main.main.player.Messages.tutorial_pink = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_pink");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("token_special_2");
    }
    else if (!Main.main.player.Messages.tutorial_earth && Main.main.player.Level == 5)
    {
      Main.main.player.Messages.tutorial_earth = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_earth");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("earth1");
    }
    else if (!Main.main.player.Messages.tutorial_earth_gem && Main.main.player.Level == 5)
    {
      Main.main.player.Messages.tutorial_earth_gem = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_earth_gem");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("earth_gem1b");
    }
    else if (!Main.main.player.Messages.tutorial_seed && Main.main.player.Level == 17)
    {
      Main.main.player.Messages.tutorial_seed = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_seed");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("weed07");
    }
    else if (!Main.main.player.Messages.tutorial_candy && Main.main.player.Level == 9)
    {
      Main.main.player.Messages.tutorial_candy = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_candy");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("silver_butterfly03");
    }
    else if (!Main.main.player.Messages.tutorial_wood && Main.main.player.Level == 2)
    {
      Main.main.player.Messages.tutorial_wood = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_wood");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("box1");
    }
    else if (!Main.main.player.Messages.tutorial_chain && Main.main.player.Level == 4)
    {
      Main.main.player.Messages.tutorial_chain = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_chain");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("chain_2");
    }
    else if (!Main.main.player.Messages.tutorial_rock && Main.main.player.Level == 8)
    {
      Main.main.player.Messages.tutorial_rock = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_rock");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("rolling_rock");
    }
    else if (!Main.main.player.Messages.tutorial_bat && GerouBat)
    {
      Main.main.player.Messages.tutorial_bat = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_bat");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("battutorial");
    }
    else if (!Main.main.player.Messages.tutorial_bomb && GerouBomb)
    {
      Main.main.player.Messages.tutorial_bomb = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_bomb");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("special_bomb");
    }
    else
    {
      // The last case, the power-up tutorial, needs GerouPowerUp and an unseen flag; otherwise
      // this step shows nothing.
      if (Main.main.player.Messages.tutorial_powerup || !GerouPowerUp)
        return;
      Main.main.player.Messages.tutorial_powerup = true;
      labelTutorialImage.text = LocalizationManager.GetTranslation("tutorial_powerup");
      ShowDialog(formTutorialImage.gameObject);
      TutorialSprite.SetSprite("arrow_power_help");
    }
  }

  private void ShowDialog(GameObject _dialog, float _delay = 0.0f)
  {
    GameUtils.ShowDialog(_dialog, _delay);
    // The show-help checkbox on the opened form is synced to the player's setting.
    if (_dialog == formTutorial)
      cbShowHelp.IsOn = Main.main.player.ShowHelp;
    if (_dialog == formTutorialImage)
      cbShowHelpImage.IsOn = Main.main.player.ShowHelp;
    // Resetting here, and again in CloseTutorial, keeps the 2 s wait between tutorials.
    TickCount = 0.0f;
  }

  public void CloseTutorial()
  {
    // Every tutorial element on screen starts fading out, including the objectives arrow.
    foreach (var tutoritalItem in Items)
      tutoritalItem.Some();
    TickCount = 0.0f;
    // Closes the topmost modal, which is taken to be the tutorial form. This expects at least one
    // dialog to be open.
    var modalDialog = GameUtils.ModalDialogs[GameUtils.ModalDialogs.Count - 1];
    GameUtils.CloseDialog(modalDialog, 0.3f);
    // Saving here keeps the Messages flags set, so seen tutorials stay hidden in later sessions.
    Main.main.Save();
  }
}
