/*
 * Editor widget for one level goal. Each FixedUpdate it fetches the goal matching ObjectiveType
 * from Board.board.Objectives, shows its count in the label, and hides itself by scaling to zero
 * when the goal is unused. Plus and Minus change the count of the goal it last fetched.
 * EditorLevelObjectives stacks the widgets that are not hidden.
 */
using System;
using TMPro;
using UnityEngine;

public class EditorBoardObjective : MonoBehaviour
{
    public BoardObjective Objective;
    public BoardObjectiveType ObjectiveType;
    public TextMeshPro label;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // Fetching again on every step keeps the widget on the current objectives after Load
        // replaces them.
        switch (ObjectiveType)
        {
            case BoardObjectiveType.SpecialToken1:
                Objective = Board.board.Objectives.SpecialToken1;
                label.text = "x " + Objective.Qtde;
                transform.localScale = Objective.Qtde > 0 ? Vector3.one : Vector3.zero;
                break;
            case BoardObjectiveType.Butterfly:
                Objective = Board.board.Objectives.Butterfly;
                label.text = "x " + Objective.Qtde;
                transform.localScale = Objective.Qtde > 0 ? Vector3.one : Vector3.zero;
                break;
            // Token goals show whenever a sprite is set, even at count zero, and then the label is
            // blank. For example, a spriteID with Qtde 0 shows only the sprite, while Qtde 3 also
            // shows "x 3".
            case BoardObjectiveType.Token1:
                Objective = Board.board.Objectives.Token1;
                label.text = Objective.Qtde > 0 ? "x " + Objective.Qtde : string.Empty;
                transform.localScale = Objective.spriteID != string.Empty ? Vector3.one : Vector3.zero;
                if (Objective.spriteID != string.Empty) gameObject.GetComponent<tk2dSprite>().SetSprite(Objective.spriteID);
                break;
            case BoardObjectiveType.Token2:
                Objective = Board.board.Objectives.Token2;
                label.text = Objective.Qtde > 0 ? "x " + Objective.Qtde : string.Empty;
                transform.localScale = Objective.spriteID != string.Empty ? Vector3.one : Vector3.zero;
                if (Objective.spriteID != string.Empty) gameObject.GetComponent<tk2dSprite>().SetSprite(Objective.spriteID);
                break;
            case BoardObjectiveType.Token3:
                Objective = Board.board.Objectives.Token3;
                label.text = Objective.Qtde > 0 ? "x " + Objective.Qtde : string.Empty;
                transform.localScale = Objective.spriteID != string.Empty ? Vector3.one : Vector3.zero;
                if (Objective.spriteID != string.Empty) gameObject.GetComponent<tk2dSprite>().SetSprite(Objective.spriteID);
                break;
            case BoardObjectiveType.Token4:
                Objective = Board.board.Objectives.Token4;
                label.text = Objective.Qtde > 0 ? "x " + Objective.Qtde : string.Empty;
                transform.localScale = Objective.spriteID != string.Empty ? Vector3.one : Vector3.zero;
                if (Objective.spriteID != string.Empty) gameObject.GetComponent<tk2dSprite>().SetSprite(Objective.spriteID);
                break;
            case BoardObjectiveType.Token5:
                Objective = Board.board.Objectives.Token5;
                label.text = Objective.Qtde > 0 ? "x " + Objective.Qtde : string.Empty;
                transform.localScale = Objective.spriteID != string.Empty ? Vector3.one : Vector3.zero;
                if (Objective.spriteID != string.Empty) gameObject.GetComponent<tk2dSprite>().SetSprite(Objective.spriteID);
                break;
            case BoardObjectiveType.Gem:
                Objective = Board.board.Objectives.Gem;
                label.text = Objective.Qtde > 0 ? "x " + Objective.Qtde : string.Empty;
                transform.localScale = Objective.Qtde > 0 ? Vector3.one : Vector3.zero;
                break;
            default:
                // An ObjectiveType outside the listed cases throws on every physics step.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Holding left Shift steps by 10, so Shift-clicking from 3 gives 13.
    /// </summary>
    public void Plus()
    {
        if (Input.GetKey(KeyCode.LeftShift))
            Objective.Qtde += 10;
        else
            Objective.Qtde++;
    }

    public void Minus()
    {
        // Nothing changes once the count is zero, and a step of 10 stops at zero.
        if (Objective.Qtde > 0)
        {
            if (Input.GetKey(KeyCode.LeftShift))
                Objective.Qtde = Mathf.Max(0, Objective.Qtde - 10);
            else
                Objective.Qtde--;
        }
    }
}
