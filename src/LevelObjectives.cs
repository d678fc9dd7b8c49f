/*
 * Builds the row of objective icons for the current board. UpdateObjectives first counts the
 * objectives whose quantity is above zero, since the count decides icon size and spacing. It then
 * adds an icon for each in a fixed order: gold, butterfly, gem, then token objectives 1 to 5. Each
 * icon is placed StartX to the right of the one before.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelObjectives : MonoBehaviour
{
  public int StartX;
  public static LevelObjectives instance;
  public int TotalObjetivos;
  public List<LevelObjective> Objectives = new List<LevelObjective>();

  private void Awake()
  {
    instance = this;
    // The first icon's x position; AddObjective moves it on after each icon.
    StartX = -115;
  }

  private void Update()
  {
  }

  public void UpdateObjectives()
  {
    TotalObjetivos = 0;
    if (Board.board.Objectives.SpecialToken1.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Butterfly.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Gem.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Token1.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Token2.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Token3.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Token4.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.Token5.Qtde > 0)
      ++TotalObjetivos;
    if (Board.board.Objectives.SpecialToken1.Qtde > 0)
      AddObjective("interface", "goal_gold", Board.board.Objectives.SpecialToken1);
    if (Board.board.Objectives.Butterfly.Qtde > 0)
      AddObjective("interface", "goal_butterfly", Board.board.Objectives.Butterfly);
    if (Board.board.Objectives.Gem.Qtde > 0)
      AddObjective("interface", "goal_gem", Board.board.Objectives.Gem);
    // Token objectives take their sprite from the board's available token at the same position, so
    // Token1 uses AvailableTokens[0].
    if (Board.board.Objectives.Token1.Qtde > 0)
      AddObjective("interface", Board.board.Info.AvailableTokens[0], Board.board.Objectives.Token1);
    if (Board.board.Objectives.Token2.Qtde > 0)
      AddObjective("interface", Board.board.Info.AvailableTokens[1], Board.board.Objectives.Token2);
    if (Board.board.Objectives.Token3.Qtde > 0)
      AddObjective("interface", Board.board.Info.AvailableTokens[2], Board.board.Objectives.Token3);
    if (Board.board.Objectives.Token4.Qtde > 0)
      AddObjective("interface", Board.board.Info.AvailableTokens[3], Board.board.Objectives.Token4);
    if (Board.board.Objectives.Token5.Qtde <= 0)
      return;
    AddObjective("interface", Board.board.Info.AvailableTokens[4], Board.board.Objectives.Token5);
  }

  private void AddObjective(string image, string spriteId, BoardObjective _objective)
  {
    // Each icon is a new copy of the Prefabs/LevelObjective resource, parented to this object.
    var icon = (GameObject) Instantiate(Resources.Load("Prefabs/LevelObjective"));
    icon.transform.parent = transform;
    icon.GetComponent<LevelObjective>().Set(spriteId, _objective);
    icon.gameObject.transform.localPosition = new Vector3(StartX, 0.0f, -1f);
    // Up to two objectives use full size and 95 units of spacing, while three or more use 0.72
    // scale and 70 units. For example, four icons sit at x -115, -45, 25 and 95.
    icon.transform.localScale = TotalObjetivos < 3 ? Vector3.one : new Vector3(0.72f, 0.72f, 0.72f);
    StartX += TotalObjetivos < 3 ? 95 : 70;
    Objectives.Add(icon.GetComponent<LevelObjective>());
    icon.GetComponent<LevelObjective>().Objective.spriteID = spriteId;
  }

  public LevelObjective GetSpecialObjective(string spriteId)
  {
    foreach (var objective in Objectives)
    {
      // The special-token entry matches only when spriteId is "token_special_1".
      if (objective.Objective == Board.board.Objectives.SpecialToken1 && spriteId == "token_special_1")
        return objective;
      if (objective.Objective == Board.board.Objectives.Butterfly)
        return objective;
    }
    return null;
  }
}
