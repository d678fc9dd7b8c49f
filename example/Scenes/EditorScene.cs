/*
 * The "editor" scene, the level editor opened directly as a tool: BoardEditor with its token
 * palette, the buttons that open its dialogs (wired in the inspector to show them), the play
 * button, the objectives dialog with its eight goal widgets, the save and load dialogs with their
 * Buttons containers, and the Board in editor mode with its pool. Also the two slot prefabs and
 * the hold/release commands that keep a key down (Shift while clicking Plus).
 */
using System;
using TMPro;
using UnityEngine;
using static SceneKit;

public static class EditorScene
{
    public static void Register()
    {
        Engine.RegisterScene("editor", Build);
        Engine.RegisterPrefab("Prefabs/prefab_SaveLevelButton", () => Slot("prefab_SaveLevelButton", "SaveOk"));
        Engine.RegisterPrefab("Prefabs/prefab_LoadLevelButton", () => Slot("prefab_LoadLevelButton", "LoadLevel"));
        Host.Commands["hold"] = (h, w) => Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), true);
        Host.Commands["release"] = (h, w) => Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), false);
    }

    /// <summary>A level slot: a sliced sprite, its number's label and the wired ButtonSaveLoad message.</summary>
    static GameObject Slot(string name, string message)
    {
        var sprite = Obj<tk2dSlicedSprite>(name);
        sprite.SetSprite("base_white");
        sprite.dimensions = new Vector2(36, 28);
        Obj<TextMeshPro>("label", sprite.gameObject);
        sprite.gameObject.AddComponent<ButtonSaveLoad>();
        Wire(sprite.gameObject.AddComponent<tk2dUIItem>(), sprite.gameObject, message);
        return sprite.gameObject;
    }

    static void Build()
    {
        var editor = Obj<BoardEditor>("Editor");
        var go = editor.gameObject;
        var palette = Obj("Tokens", go, -300, 250);
        editor.Tokens = new tk2dSprite[6];
        for (var i = 0; i < editor.Tokens.Length; i++)
            editor.Tokens[i] = Obj<tk2dSprite>("Token" + (i + 1), palette, i * 40);
        Wire(Obj<tk2dUIItem>("btPlay", go, 300, 250), go, "TestPlay");

        var objectives = Inactive(Obj("dlgObjectives", go)).AddComponent<EditorLevelObjectives>();
        objectives.Objectives = new GameObject[8];
        for (var i = 0; i < objectives.Objectives.Length; i++)
        {
            var widget = Obj<EditorBoardObjective>(((BoardObjectiveType)i).ToString(), objectives.gameObject);
            widget.gameObject.AddComponent<tk2dSprite>();
            widget.ObjectiveType = (BoardObjectiveType)i;
            widget.label = Obj<TextMeshPro>("label", widget.gameObject, 30);
            Wire(Obj<tk2dUIItem>("btPlus", widget.gameObject, 80), widget.gameObject, "Plus");
            Wire(Obj<tk2dUIItem>("btMinus", widget.gameObject, 110), widget.gameObject, "Minus");
            objectives.Objectives[i] = widget.gameObject;
        }
        Wire(Obj<tk2dUIItem>("btClose", objectives.gameObject, 60, 100), objectives.gameObject, "Close");

        var save = Inactive(Obj("dlgSave", go)).AddComponent<EditorSaveLevel>();
        save.Buttons = Obj("Buttons", save.gameObject);
        var load = Inactive(Obj("dlgLoad", go)).AddComponent<EditorLoadLevel>();
        load.Buttons = Obj("Buttons", load.gameObject);
        Opens("btObjectives", go, objectives.gameObject, -100);
        Opens("btSave", go, save.gameObject, 0);
        Opens("btLoad", go, load.gameObject, 100);

        LevelScene.BuildBoardPool();
        var board = LevelScene.BuildBoard();
        board.EditorMode = true;
        board.Editor = editor;
        board.Info.TotalColunas = 9;
        board.Info.TotalLinhas = 9;
    }

    /// <summary>A button wired to show its dialog.</summary>
    static void Opens(string name, GameObject parent, GameObject dialog, float x)
    {
        Obj<tk2dUIItem>(name, parent, x, 250).OnClick += () => GameUtils.ShowDialog(dialog);
    }
}
