/*
 * Runs the main menu's player-profile panel, which has up to four fixed slot objects named Player1
 * to Player4. OnEnable fills the slots from Main.main.SaveData.playerList and selects the active
 * player's slot. FixedUpdate keeps the New and Delete buttons in step with the list size. Ok makes
 * the selected slot the active player, which relies on the slot order matching the list order.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;

public class MainMenu_Players : MonoBehaviour
{
  public tk2dUIHoverDisabledItem btDelete;
  public tk2dUIHoverDisabledItem btNew;
  public TextMeshPro deleteplayertext;
  public tk2dUIToggleButtonGroup listPlayers;
  public GameObject dialogDeletePlayer;
  public static MainMenu_Players instance;

  private void Start()
  {
    instance = this;
  }

  private void Delete(tk2dUIItem obj)
  {
    // Puts the selected slot's displayed name into the localized confirmation text before the
    // delete dialog opens.
    deleteplayertext.text = string.Format(LocalizationManager.GetTranslation("areyousuredeleteplayer"), listPlayers.SelectedToggleButton.GetComponent<TextMeshPro>().text);
    GameUtils.ShowDialog(dialogDeletePlayer, 0f, 1f, false);
  }

  private void OnEnable()
  {
    UpdatePlayerList();
  }

  public void UpdatePlayerList()
  {
    // slotNumber is the next 1-based slot to fill; selectedSlot is the 0-based slot to select,
    // which stays 0 when the active player is not found.
    var slotNumber = 1;
    var selectedSlot = 0;
    foreach (var player in Main.main.SaveData.playerList)
    {
      var slot = gameObject.transform.Find("Player" + slotNumber);
      // A player whose slot object is missing is skipped without using up a slot number.
      if (slot)
      {
        slot.GetComponent<TextMeshPro>().text = player.Name;
        if (Main.main.player != null && player.Name == Main.main.player.Name)
          selectedSlot = slotNumber - 1;
        slot.gameObject.GetComponent<Renderer>().enabled = true;
        slot.gameObject.GetComponent<Collider>().enabled = true;
        ++slotNumber;
      }
    }
    // Hides and disables clicks on every slot left over. For example, three players fill Player1
    // to Player3 and hide Player4.
    for (; slotNumber <= 4; ++slotNumber)
    {
      gameObject.transform.Find("Player" + slotNumber).transform.gameObject.GetComponent<Renderer>().enabled = false;
      gameObject.transform.Find("Player" + slotNumber).transform.gameObject.GetComponent<Collider>().enabled = false;
    }
    listPlayers.SelectedIndex = selectedSlot;
  }

  private void New(tk2dUIItem obj)
  {
    GameUtils.ShowDialog(MainMenu.instance.formCreatePlayer, 0.3f, 0.5f, false);
  }

  private void Ok(tk2dUIItem obj)
  {
    // The selected slot index is stored directly as the active player index.
    Main.main.SaveData.ActivePlayerIndex = listPlayers.SelectedIndex;
    GameUtils.CloseDialog(gameObject);
  }

  private void FixedUpdate()
  {
    // New is allowed only below four players, the number of slots. Delete is allowed only above
    // one, so at least one profile always remains.
    btNew.Enabled = Main.main.SaveData.playerList.Count < 4;
    btDelete.Enabled = Main.main.SaveData.playerList.Count > 1;
  }
}
