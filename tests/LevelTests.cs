/*
 * Drives the level scene through scripted GameRun commands and checks board setup, the start
 * overlay, objective icons, the timer and menu, time-over handling, tutorials, the results form,
 * board effects, coin and gem rewards and the help form. Level writes a save with one player at a
 * chosen level, mode and help flag, then reopens that data folder straight into the level scene,
 * so each test starts on a loaded board. Tests mix Run commands with direct reads of singletons
 * such as Board.board and LevelInterface.instance. The log text each Run returns is searched for
 * scene, analytics, sound and dialog lines.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Command that clicks the black start overlay; tests wait a few seconds before sending it.
    /// </summary>
    const string Start = "click LevelInterface/BlackLevelStart";

    /// <summary>The "level" scene opened on a save whose player is at that level and mode.</summary>
    static GameRun Level(int level, GameMode mode = GameMode.gmUntimed, bool help = false, params string[] args)
    {
        // The first GameRun supplies a fresh data folder and the Main.main used to add and save
        // the player; the second reopens that folder so the level loads from the written save.
        var setup = new GameRun();
        Main.main.SaveData.playerList.Add(new Player("Ann") { Level = level, GameMode = mode, ShowHelp = help });
        Main.main.Save();
        // The scene name comes first and any extra arguments, such as "--cheat", follow it.
        return new GameRun(setup.DataPath, new[] { "level" }.Concat(args).ToArray());
    }

    /// <summary>
    /// Regex.Escape makes the part match literally, so dots or brackets in a log line count as
    /// plain text; e.g. a log holding two "LevelFailed 1" lines gives 2.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    [Fact]
    public void PlayLoadsTheBoardAndDismissesTheStartOverlayOnlyAfterTheBlock()
    {
        // Reuses the save written by Level but starts in the garden, so the path from the Play
        // button through the loading screen into the level is exercised.
        var game = new GameRun(Level(1).DataPath, "garden");
        string loaded = game.Run("wait 6", "click UI/btPlay", "wait 3.75");
        Assert.Contains("Scene: loadingscreen", loaded);
        Assert.Contains("Analytics: LevelStarted 1", loaded);
        Assert.False(Host.Find("Level/btBackToEditor").activeSelf);
        // 36 visible tabs holding a token show the board was filled before play began.
        Assert.Equal(36, Board.board.Tabs.Cast<BoardTab>().Count(t => t.Visible && t.Token != null));
        Assert.True(Board.board.isPlaying());
        // The first click is not enough: 3.6 seconds later the overlay is still opaque black.
        string shown = game.Run(Start, "wait 3.6", "show LevelInterface/BlackLevelStart");
        Assert.Contains("BlackLevelStart active sprite= color=RGBA(0.000, 0.000, 0.000, 1.000)", shown);
        // Half a second later a second click dismisses it, and the click-to-start label is parked
        // off screen at x = -1000.
        game.Run("wait 0.5", Start, "wait 1");
        Assert.False(LevelInterface.instance.BlackLevelStart.gameObject.activeSelf);
        Assert.Equal(-1000f, LevelInterface.instance.LabelClickToStart.transform.localPosition.x);
    }

    [Fact]
    public void LevelsPast132WrapRound()
    {
        // 134 - 132 gives board level 2, while the label keeps the player's own number.
        Level(134);
        Assert.Equal(2, Board.board.Info.Level);
        Assert.Equal("Level 134", LevelInterface.instance.labelLevel.text);
    }

    [Fact]
    public void ObjectiveIconsKeepTheirOrderSizeAndSpacing()
    {
        Level(3);
        var icons = LevelObjectives.instance.Objectives;
        Assert.Equal(new[] { "goal_butterfly", "goal_gem", "token_red", "token_purple" }, icons.Select(o => o.ObjectiveSprite.CurrentSprite.name));
        // Icons sit 70 units apart: -115 + 70 = -45, -45 + 70 = 25, 25 + 70 = 95.
        Assert.Equal(new[] { -115f, -45f, 25f, 95f }, icons.Select(o => o.transform.localPosition.x));
        Assert.All(icons, o => Assert.Equal(0.72f, o.transform.localScale.x));
    }

    [Fact]
    public void TimerStopsWhileTheMenuIsOpenAndMenuButtonsReload()
    {
        var game = Level(1, GameMode.gmTimed);
        // The ten seconds spent with the menu open are not counted against the timer, so the label
        // still reads 1:55.
        string shown = game.Run("wait 5", Start, "key Escape", "wait 10", "dialogs", "show LevelInterface/TimeLeft/TimeLeftLabel");
        Assert.Contains("dialogs: formMenu", shown);
        Assert.Contains("text=\"1:55\"", shown);
        // An empty dialog list prints as "dialogs:  |", so Back closed the menu.
        Assert.Contains("dialogs:  |", game.Run("click LevelInterface/formMenu/btBack", "dialogs"));
        // Skip reloads the level scene with the next level, checked below as board level 2.
        Assert.Contains("Scene: level", game.Run("click LevelInterface/topBar/btMenu", "click LevelInterface/formMenu/btSkip", "wait 4"));
        Assert.Equal(2, Board.board.Info.Level);
    }

    [Fact]
    public void TimeOverOpensOnceAndRelaxedModePlaysOn()
    {
        var game = Level(1, GameMode.gmTimed);
        game.Run("wait 5", Start);
        // Pushing TimePlaying near the end makes the timer run out within the next wait instead of
        // after a full level.
        Board.board.Statistics.TimePlaying = 118;
        string over = game.Run("wait 4", "dialogs", "wait 2");
        // Counting rather than Contains checks the failure is logged only once, even though the
        // test keeps waiting after the form opens.
        Assert.Equal(1, Count(over, "Analytics: LevelFailed 1"));
        Assert.Contains("dialogs: formTimeOver", over);
        // Relaxed closes every modal dialog and switches the player to untimed mode, and play time
        // keeps rising afterwards.
        game.Run("click LevelInterface/formTimeOver/btRelaxed", "wait 1");
        Assert.Empty(GameUtils.ModalDialogs);
        Assert.Equal(GameMode.gmUntimed, Main.main.player.GameMode);
        float played = Board.board.Statistics.TimePlaying;
        game.Run("wait 1");
        Assert.True(Board.board.Statistics.TimePlaying > played);
    }

    [Fact]
    public void TutorialGreetsByNameAndIsSavedWhenClosed()
    {
        var game = Level(1, help: true);
        string shown = game.Run("wait 5", Start, "wait 3", "dialogs");
        Assert.Contains("dialogs: formTutorial", shown);
        Assert.Contains("Hello, Ann", LevelTutorial.instance.labelTutorial.text);
        Assert.True(LevelTutorial.instance.ArrowObjectives.gameObject.activeSelf);
        game.Run("click LevelTutorial/formTutorial/btClose", "wait 2");
        Assert.Empty(GameUtils.ModalDialogs);
        Assert.False(LevelTutorial.instance.ArrowObjectives.gameObject.activeSelf);
        // A fresh GameRun on the same folder reloads the save, so this proves the tutorial_1 flag
        // was written when the form closed.
        new GameRun(game.DataPath);
        Assert.True(Main.main.player.Messages.tutorial_1);
    }

    [Fact]
    public void TutorialsOfALevelComeInOrderOnce()
    {
        // Level 2 first shows the text tutorial, then two image tutorials, each only after the
        // previous one is closed; after the last no dialog remains.
        var game = Level(2, help: true);
        game.Run("wait 5", Start, "wait 3");
        Assert.True(Main.main.player.Messages.tutorial_1);
        game.Run("click LevelTutorial/formTutorial/btClose", "wait 3");
        Assert.Equal("token_special_1", LevelTutorial.instance.TutorialSprite.CurrentSprite.name);
        game.Run("click LevelTutorial/formTutorialImage/btClose", "wait 3");
        Assert.Equal("box1", LevelTutorial.instance.TutorialSprite.CurrentSprite.name);
        game.Run("click LevelTutorial/formTutorialImage/btClose", "wait 5");
        Assert.Empty(GameUtils.ModalDialogs);
    }

    [Fact]
    public void ResultsFillARowPerObjectiveWithTheirRewardsAndTheTimeBonus()
    {
        var game = Level(3, GameMode.gmTimed);
        // Skip ends the level at once, so the results form is filled during the following wait.
        game.Run("wait 5", Start, "invoke Board Skip");
        float played = Board.board.Statistics.TimePlaying;
        game.Run("wait 15");
        var form = formLevelCompleted.instance;
        // Result rows list the tokens first, then gem and butterfly, unlike the order of the icons
        // in the top bar.
        Assert.Equal(new[] { "token_red", "token_purple", "gem", "silver_butterfly04" }, form.Objectives.Select(o => o.spriteObjective.CurrentSprite.name));
        Assert.Equal(" x3", form.Objectives[2].labelQtde.text);
        Assert.Equal("x 30", form.lbLevelGem.text);
        Assert.Equal("3:00", form.lbTimeLimit.text);
        // The time bonus is the unused part of the 180-second limit divided by 3 and rounded up;
        // e.g. with 60 seconds played, (180 - 60) / 3 = 40 is added to the other amounts.
        Assert.Equal(45 + Mathf.CeilToInt((180 - played) / 3f) + 20 + 20 + 4, (int)form.Gold);
        Assert.True(form.btContinue.activeSelf);
    }

    [Fact]
    public void UntimedResultsShowNoLimitNoBonusAndHideUnusedRows()
    {
        var game = Level(1);
        game.Run("wait 5", Start, "invoke Board Skip", "wait 10", "key Space");
        var form = formLevelCompleted.instance;
        // Untimed mode shows no limit and adds no time term to the gold total below.
        Assert.Equal("N/A", form.lbTimeLimit.text);
        Assert.Equal(20 + 12 + 12, (int)form.Gold);
        // A row with no objective is shrunk to zero scale rather than removed.
        Assert.Equal(Vector3.zero, form.Objectives[2].transform.localScale);
        Assert.Equal(5f, form.Turbo);
    }

    [Fact]
    public void ContinueCreditsThePlayerAndSaves()
    {
        var game = Level(1, args: new[] { "--cheat" });
        game.Run("wait 5", Start, "call GemToInterface.Spawn 2 0,0", "wait 2", "key N", "wait 10");
        string left = game.Run("click LevelInterface/formLevelCompleted/btContinue", "wait 2");
        Assert.Contains("Scene: loadingscreen", left);
        // Reloading the save shows what Continue credited: next level, coins, gems and pending XP.
        new GameRun(game.DataPath);
        var p = Main.main.player;
        Assert.Equal(new[] { 2, 44, 20, 50 }, new[] { p.Level, p.Coin, p.Gem, p.XPToReceive });
    }

    [Fact]
    public void BoardEffectsPlayAndReturnToThePool()
    {
        var game = Level(2);
        game.Run("wait 5", Start);
        // The token is kept so the same object can be checked after the weed is cleared.
        var token = Board.board.Tabs[3, 3].Token;
        game.Run("call WeedCreate.Spawn Board/Tab3_3/Token(Clone)");
        // The weed blocks its token and hides it; the special token and match spawned next free it
        // again.
        Assert.True(token.Blocked && !token.gameObject.activeSelf);
        game.Run("spawn SpecialToken 0,0 SetDestino token_special_1", "spawn TokenMatch 0,0", "invoke LevelInterface/HintArrow Show Left 0,0", "wait 1.5");
        Assert.True(!token.Blocked && token.gameObject.activeSelf);
        Assert.True(LevelInterface.instance.HintArrow.gameObject.activeSelf);
        Assert.Contains("= LevelObjective(Clone)", game.Run("invoke LevelInterface/topBar/LevelObjectives GetSpecialObjective token_special_1"));
        game.Run("wait 5");
        // Once the effects finish, every item still spawned in the BoardItems pool is a token or a
        // board tab, so all effects went back to the pool.
        Assert.DoesNotContain(PathologicalGames.PoolManager.Pools["BoardItems"].Spawned, t => t.GetComponent<Token>() == null && t.GetComponent<BoardTab>() == null);
        Assert.False(LevelInterface.instance.HintArrow.gameObject.activeSelf);
        var pulse = Host.Find("Board/Selecionado").GetComponent<tk2dSprite>();
        float scale = pulse.scale.x;
        // A single engine step changes the selection pulse's scale, showing it animates every
        // frame.
        Engine.Step();
        Assert.NotEqual(scale, pulse.scale.x);
    }

    [Fact]
    public void CoinsWithinATenthOfASecondMakeOnePopup()
    {
        var game = Level(1);
        // The two coin spawns come back to back, so they merge into one popup showing 5 + 3 = +8;
        // once it lands, the statistic and the label both hold 8.
        string shown = game.Run("wait 5", Start, "call CoinBonus.Spawn 5 0,0", "call CoinBonus.Spawn 3 0,0", "wait 0.5", "show BoardItems");
        Assert.Equal(1, Count(shown, "CoinBonus(Clone) active"));
        Assert.Contains("text=\"+8\"", shown);
        game.Run("wait 4");
        Assert.Equal(8, Board.board.Statistics.RewardsCoin);
        Assert.Equal("8", LevelInterface.instance.RewardCoinLabel.label.text);
    }

    [Fact]
    public void EachGemCountsForTheGemObjective()
    {
        var game = Level(3);
        game.Run("wait 5", Start, "call GemToInterface.Spawn 2.5 0,0", "wait 2");
        Assert.Equal(2, Board.board.Objectives.Gem.QtdeCompleted);
        Assert.Equal(20, Board.board.Statistics.RewardsGem);
        Assert.Equal(" x 1", Board.board.Objectives.Gem.LevelObjective.label.text);
    }

    [Fact]
    public void HelpOpensTogglesShowHelpAndFadesItsArrowsOnClose()
    {
        var game = Level(1);
        // The form is looked up before it opens, so its active state can still be read after it
        // closes.
        var help = Host.Find("LevelInterface/formHelp").GetComponent<formHelp>();
        Assert.Contains("dialogs: formHelp", game.Run("send LevelInterface/formHelp Show", "dialogs"));
        // Level starts the player with ShowHelp false, so one click on the checkbox sets it true.
        game.Run("click LevelInterface/formHelp/cbShowHelp");
        Assert.True(Main.main.player.ShowHelp);
        game.Run("click LevelInterface/formHelp/btClose", "wait 1");
        Assert.False(help.gameObject.activeSelf);
        // Closing fades the form's arrow fully out, to alpha 0.
        Assert.Equal(0f, help.ArrowTimer._sprite.color.a);
    }
}
