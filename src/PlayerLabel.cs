/*
 * Keeps a TextMeshPro label equal, every frame, to one field of the current player chosen by Info:
 * the level, the level in the localized "level" format, the score, coins or gems.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;

public class PlayerLabel : MonoBehaviour
{
  public PlayerLabelInfo Info;
  private TextMeshPro label;
  public string LevelText;

  private void Start()
  {
    label = gameObject.GetComponent<TextMeshPro>();
    // The localized format is read once at Start, so a later language change does not reach this
    // label.
    LevelText = LocalizationManager.GetTranslation("level");
  }

  private void Update()
  {
    switch (Info)
    {
      case PlayerLabelInfo.Level:
        label.text = Main.main.player.Level.ToString();
        break;
      case PlayerLabelInfo.LevelFormatted:
        // The localized text is used as a TextMeshPro format with the level as its numeric
        // argument.
        label.SetText(LevelText, Main.main.player.Level);
        break;
      case PlayerLabelInfo.Score:
        label.text = Main.main.player.Score.ToString();
        break;
      case PlayerLabelInfo.Coin:
        label.text = Main.main.player.Coin.ToString();
        break;
      case PlayerLabelInfo.Gem:
        label.text = Main.main.player.Gem.ToString();
        break;
      default:
        // An Info value with no case here throws on every frame.
        throw new ArgumentOutOfRangeException();
    }
  }
}
