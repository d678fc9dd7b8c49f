/*
 * The "level" scene: Level, the Board with its camera, the pool "BoardItems", LevelInterface with
 * its top bar, timer, start overlay, menu, time-over, results and help dialogs, and LevelTutorial
 * with its two forms. Also the prefab Prefabs/LevelObjective and the commands that stand for the
 * board's own code: `spawn NAME X,Y [METHOD ARG...]` takes an item from "BoardItems" and calls a
 * method on it in the same frame; `invoke PATH METHOD ARG...` calls a method with any number of
 * arguments and prints what it returns. BuildBoard and BuildBoardPool serve the editor scene too.
 */
using System;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using TMPro;
using UnityEngine;
using static SceneKit;

public static class LevelScene
{
    public static void Register()
    {
        Engine.RegisterScene("level", Build);
        Engine.RegisterPrefab("Prefabs/LevelObjective", LevelObjectivePrefab);
        Host.Commands["spawn"] = (h, w) =>
        {
            // w[1] is the prefab's root name: "Tab", "Token", "CoinBonus",
            // "CoinBonusLevelCompleted", "prefab_gem", "WeedCreate", "SpecialToken" or
            // "TokenMatch". w[2] is converted to a Vector3; without it the item appears at the
            // origin. The pool "BoardItems" must exist, as BuildBoardPool makes it.
            Transform item = PoolManager.Pools["BoardItems"].Spawn(w[1], w.Length > 2 ? (Vector3)Host.Convert(w[2], typeof(Vector3), null) : Vector3.zero, Quaternion.identity);
            // A particle system plays as it appears, as Unity's play on awake does.
            foreach (var particle in item.GetComponentsInChildren<ParticleSystem>(true)) particle.Play();
            // Everything after the method name becomes its arguments, so `spawn Token 1,2 Init 3`
            // calls Init with one argument.
            if (w.Length > 3) Invoke(item.gameObject, w[3], w.Skip(4).ToArray());
        };
        Host.Commands["invoke"] = (h, w) => Invoke(Host.Find(w[1]), w[2], w.Skip(3).ToArray());
    }

    /// <summary>
    /// Components are tried in order. The first one with a public method of this name and exactly
    /// this many parameters wins. Among overloads of equal length, it is whichever GetMethods lists
    /// first.
    /// </summary>
    static void Invoke(GameObject target, string method, string[] args)
    {
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // Each text argument is converted to its parameter's type, with the target passed
            // along to the conversion.
            object result = m.Invoke(c, m.GetParameters().Select((p, i) => Host.Convert(args[i], p.ParameterType, target)).ToArray());
            // A void method prints nothing. A live Unity object prints its name, a null result
            // prints "null", and anything else prints its ToString.
            if (m.ReturnType != typeof(void)) Console.WriteLine("= " + (result is UnityEngine.Object o && o != null ? o.name : result ?? "null"));
            return;
        }
        // Reached only when no component has a match.
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    /// <summary>
    /// The order matters: the interface wires its start overlay and results to the Level object,
    /// and the tutorial puts its arrow under the interface's top bar.
    /// </summary>
    static void Build()
    {
        var level = Obj<Level>("Level");
        level.btBackToEditor = Button("btBackToEditor", level.gameObject, level.gameObject, "BackToEditor", -450, 300).gameObject;
        BuildBoardPool();
        BuildBoard();
        var ui = BuildInterface(level.gameObject);
        BuildTutorial(ui);
    }

    /// <summary>The Board with its camera and the pulsing mark of the selected token.</summary>
    public static Board BuildBoard()
    {
        var board = Obj<Board>("Board");
        board.BoardCamera = Obj<Camera>("BoardCamera", board.gameObject);
        // The selected-token mark is a child sprite of the board that carries the pulsing effect.
        Sprite("Selecionado", board.gameObject, "token_selected").gameObject.AddComponent<TokenSelecionadoEffect>();
        return board;
    }

    /// <summary>The pool "BoardItems": tabs, tokens and the board's effects.</summary>
    public static SpawnPool BuildBoardPool()
    {
        var pool = Obj<SpawnPool>("BoardItems");
        // Each builder is turned into an asset before the pool takes it. The eight root names
        // built here are the names spawn accepts.
        foreach (var prefab in new Func<GameObject>[] { TabPrefab, TokenPrefab, CoinBonusPrefab, CoinBonusLevelCompletedPrefab, GemPrefab, WeedPrefab, SpecialTokenPrefab, MatchPrefab })
            pool.AddPrefab(Engine.BuildAsset(prefab));
        return pool;
    }

    static GameObject TabPrefab()
    {
        var tab = Obj<BoardTab>("Tab");
        tab.gameObject.AddComponent<tk2dSprite>();
        return tab.gameObject;
    }

    static GameObject TokenPrefab()
    {
        var token = Obj<Token>("Token");
        token.FadeInOutEffect = token.gameObject.AddComponent<SpriteFadeInOut>();
        // The fade works on the token's own sprite.
        token.FadeInOutEffect._sprite = token.gameObject.AddComponent<tk2dSprite>();
        // Disabled, the fade runs only when its token asks: closing the help fades out the enabled ones.
        token.FadeInOutEffect.enabled = false;
        return token.gameObject;
    }

    static GameObject CoinBonusPrefab()
    {
        var coin = Obj<CoinBonus>("CoinBonus");
        Sprite("coin", coin.gameObject, "coin_single");
        coin.label = Label("label", coin.gameObject, "", 30);
        return coin.gameObject;
    }

    static GameObject CoinBonusLevelCompletedPrefab()
    {
        var coin = Obj<CoinBonusLevelCompleted>("CoinBonusLevelCompleted");
        coin.Sprite = Sprite("Sprite", coin.gameObject, "coin_single");
        coin.label = Label("label", coin.gameObject, "", 30);
        return coin.gameObject;
    }

    static GameObject GemPrefab()
    {
        // The gem, weed and special token are each a root sprite object, since their parent is
        // null.
        var gem = Sprite("prefab_gem", null, "gem");
        gem.gameObject.AddComponent<GemToInterface>();
        return gem.gameObject;
    }

    static GameObject WeedPrefab()
    {
        var weed = Sprite("WeedCreate", null, "weed01");
        weed.gameObject.AddComponent<tk2dSpriteAnimator>().DefaultClip.name = "weed";
        weed.gameObject.AddComponent<WeedCreate>();
        return weed.gameObject;
    }

    static GameObject SpecialTokenPrefab()
    {
        var token = Sprite("SpecialToken", null, "token_special_1");
        token.gameObject.AddComponent<SpecialTokenFound>();
        return token.gameObject;
    }

    static GameObject MatchPrefab()
    {
        // The match effect is a root particle system. The spawn command plays every particle
        // system in a new item.
        var match = Obj<ParticleSystem>("TokenMatch");
        match.gameObject.AddComponent<TokenMatchScript>();
        return match.gameObject;
    }

    static GameObject LevelObjectivePrefab()
    {
        var objective = Obj<LevelObjective>("LevelObjective");
        objective.ObjectiveSprite = Sprite("ObjectiveSprite", objective.gameObject, "");
        objective.label = Label("label", objective.gameObject, "", 30);
        // The completed mark starts hidden, 30 units right of the objective sprite.
        objective.Completed = Inactive(Sprite("Completed", objective.gameObject, "goal_completed", 30).gameObject);
        return objective.gameObject;
    }

    static LevelInterface BuildInterface(GameObject level)
    {
        var ui = Obj<LevelInterface>("LevelInterface");
        var go = ui.gameObject;
        ui.CameraInterface = Obj<Camera>("CameraInterface", go).gameObject.AddComponent<tk2dCamera>();
        // The top bar sits at y 330. Along its X axis are the level label at -400, the coin at
        // 250, the gem at 350 and the menu at 450.
        ui.topBar = Obj("topBar", go, 0, 330);
        ui.labelLevel = Label("labelLevel", ui.topBar, "", -400);
        Obj<LevelObjectives>("LevelObjectives", ui.topBar);
        ui.RewardCoin = Sprite("RewardCoin", ui.topBar, "coin_single", 250).gameObject;
        // Each counter sits 30 to the right of its icon.
        ui.RewardCoinLabel = Counter("RewardCoinLabel", ui.RewardCoin);
        ui.GemLabel = Sprite("GemLabel", ui.topBar, "gem", 350).gameObject;
        ui.RewardGemLabel = Counter("RewardGemLabel", ui.GemLabel);
        Button("btMenu", ui.topBar, go, "Menu", 450, 0);
        ui.TimeLeft = Obj("TimeLeft", go, 0, 270);
        ui.TimeLeftLabel = Label("TimeLeftLabel", ui.TimeLeft, "");
        ui.HintArrow = Obj<HintArrow>("HintArrow", go);
        ui.HintArrow.Arrow = Sprite("Arrow", ui.HintArrow.gameObject, "hint_arrow");
        Inactive(ui.HintArrow.gameObject);
        ui.AutoShuffle = Obj<AutoShuffle>("AutoShuffle", go);

        // The menu's entries are stacked 50 apart, from 150 down to -200. All of them message the
        // LevelInterface object.
        ui.formMenu = Inactive(Obj("formMenu", go));
        Label("label", ui.formMenu, "Menu", 0, 150);
        Button("btBack", ui.formMenu, go, "Back", 0, 100);
        Button("btRestart", ui.formMenu, go, "RestartLevel", 0, 50);
        Button("btSkip", ui.formMenu, go, "SkipLevel", 0, 0);
        Button("btSkip10", ui.formMenu, go, "SkipLevel10", 0, -50);
        Button("btOptions", ui.formMenu, go, "ShowOptions", 0, -100);
        Button("btGarden", ui.formMenu, go, "BackToGarden", 0, -150);
        Toggle("cbShowHelp", ui.formMenu, go, "ChangeShowHelp", 0, -200);

        ui.formTimeOver = Inactive(Obj("formTimeOver", go));
        Label("label", ui.formTimeOver, "Time over", 0, 100);
        Button("btRelaxed", ui.formTimeOver, go, "RelaxedMode", 0, 0);
        Button("btRestart", ui.formTimeOver, go, "RestartLevel", 0, -50);
        Button("btGarden", ui.formTimeOver, go, "BackToGarden", 0, -100);

        // The results' Continue messages the Level object; the other dialogs message the
        // interface.
        ui.formLevelCompleted = BuildResults(go, level);
        BuildHelp(go);

        ui.Black = StartScenes.Fade("Black", go);
        ui.Black._sprite.color = Color.black;
        ui.BlackLevelStart = StartScenes.Fade("BlackLevelStart", go);
        // The collider gives the overlay's item something to be hit. A click anywhere on the
        // overlay calls FadeOutBlack on Level.
        ui.BlackLevelStart.gameObject.AddComponent<BoxCollider>();
        Wire(ui.BlackLevelStart.gameObject.AddComponent<tk2dUIItem>(), level, "FadeOutBlack");
        ui.LabelClickToStart = Label("LabelClickToStart", ui.BlackLevelStart.gameObject, "Click to start").gameObject;
        Inactive(ui.BlackLevelStart.gameObject);
        return ui;
    }

    /// <summary>The results dialog: its labels, four objective rows, the XP badges and Continue.</summary>
    static GameObject BuildResults(GameObject parent, GameObject level)
    {
        var form = Obj<formLevelCompleted>("formLevelCompleted", parent);
        var go = form.gameObject;
        form.labelTitle = Label("labelTitle", go, "", 0, 200);
        form.lbTime = Label("lbTime", go, "", -100, 150);
        form.lbTimeLimit = Label("lbTimeLimit", go, "", -100, 110);
        form.labelTimeGold = Label("labelTimeGold", go, "", -20, 110);
        form.lbMovements = Label("lbMovements", go, "", -100, 70);
        form.lbLevelGold = Label("lbLevelGold", go, "", 150, 150);
        form.lbLevelGem = Label("lbLevelGem", Obj("GemRow", go, 150, 110), "");
        // The two XP labels share the position 150,70.
        form.lbLevelXP = Label("lbLevelXP", go, "+50 XP", 150, 70).gameObject;
        form.lbLevelXPMax = Label("lbLevelXPMax", go, "XP max", 150, 70).gameObject;
        form.Leaves1 = Inactive(Obj("Leaves1", go));
        form.Leaves2 = Inactive(Obj("Leaves2", go));
        form.ParticleSystem = Inactive(Obj("ParticleSystem", go)).AddComponent<ParticleSystem>();
        form.Objectives = new ObjectiveCompleted[4];
        for (int i = 0; i < form.Objectives.Length; i++)
        {
            // The four rows step down 45 at a time: y 20, -25, -70 and -115.
            var row = form.Objectives[i] = Obj<ObjectiveCompleted>("Objective" + (i + 1), go, -100, 20 - 45 * i);
            row.spriteObjective = Sprite("spriteObjective", row.gameObject, "");
            row.labelQtde = Label("labelQtde", row.gameObject, "", 40);
        }
        form.btContinue = Button("btContinue", go, level, "BackToEditor", 0, -200).gameObject;
        // The dialog is returned already inactive.
        return Inactive(go);
    }

    static void BuildHelp(GameObject parent)
    {
        var help = Obj<formHelp>("formHelp", parent);
        help.labelHelp = Label("labelHelp", help.gameObject, "");
        help.ArrowTaskBar = StartScenes.Fade("ArrowTaskBar", help.gameObject);
        help.ArrowShuffle = StartScenes.Fade("ArrowShuffle", help.gameObject);
        help.ArrowRotate = StartScenes.Fade("ArrowRotate", help.gameObject);
        help.ArrowTimer = StartScenes.Fade("ArrowTimer", help.gameObject);
        // The help's close button and check box message the help form itself.
        Button("btClose", help.gameObject, help.gameObject, "CloseHelpVideo", 0, -150);
        Toggle("cbShowHelp", help.gameObject, help.gameObject, "HelpToggle", 0, -200);
        Inactive(help.gameObject);
    }

    static void BuildTutorial(LevelInterface ui)
    {
        var tutorial = Obj<LevelTutorial>("LevelTutorial");
        var go = tutorial.gameObject;
        // There are two forms, text only and with an image. Each has a check box that sends
        // ChangeShowHelp to the LevelInterface object and a close button that sends CloseTutorial
        // to the tutorial.
        tutorial.formTutorial = Obj("formTutorial", go);
        tutorial.labelTutorial = Label("labelTutorial", tutorial.formTutorial, "").gameObject.AddComponent<SpeakDialog>();
        tutorial.cbShowHelp = Toggle("cbShowHelp", tutorial.formTutorial, ui.gameObject, "ChangeShowHelp", 0, -100);
        Button("btClose", tutorial.formTutorial, go, "CloseTutorial", 0, -150);
        tutorial.formTutorialImage = Obj("formTutorialImage", go);
        tutorial.TutorialSprite = Sprite("TutorialSprite", tutorial.formTutorialImage, "", -150);
        tutorial.labelTutorialImage = Label("labelTutorialImage", tutorial.formTutorialImage, "").gameObject.AddComponent<SpeakDialog>();
        tutorial.cbShowHelpImage = Toggle("cbShowHelp", tutorial.formTutorialImage, ui.gameObject, "ChangeShowHelp", 0, -100);
        Button("btClose", tutorial.formTutorialImage, go, "CloseTutorial", 0, -150);
        // The objectives arrow is parented to the interface's top bar, so BuildInterface must run
        // first. It starts hidden.
        var arrow = tutorial.ArrowObjectives = Obj<TutoritalItem>("ArrowObjectives", ui.topBar, -115, -60);
        arrow.sprite = Sprite("sprite", arrow.gameObject, "arrow_tutorial");
        Inactive(arrow.gameObject);
    }

    static tk2dSprite Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        var s = Obj<tk2dSprite>(name, parent, x, y);
        s.SetSprite(sprite);
        return s;
    }

    static LabelIncreasing Counter(string name, GameObject parent)
    {
        // The counter's text is a TextMeshPro on the counter's own object.
        var counter = Obj<LabelIncreasing>(name, parent, 30);
        counter.label = counter.gameObject.AddComponent<TextMeshPro>();
        return counter;
    }

    static tk2dUIToggleButton Toggle(string name, GameObject parent, GameObject target, string message, float x, float y)
    {
        // Unlike a wired button, this toggle sends its message when it is toggled.
        var toggle = Obj<tk2dUIItem>(name, parent, x, y).gameObject.AddComponent<tk2dUIToggleButton>();
        toggle.sendMessageTarget = target;
        toggle.SendMessageOnToggleMethodName = message;
        return toggle;
    }
}
