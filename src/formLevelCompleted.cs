/*
 * Runs the level results screen as a timed sequence. Enabling the object starts the DoTheMagic
 * coroutine, which counts up the play time, shows the time limit and, in timed mode, a gold bonus,
 * then counts up the moves. It then hands each active board objective to one of the
 * ObjectiveCompleted slots through CheckObjective, and finally reveals the XP badge and the
 * continue button. Turbo divides every wait and multiplies every count-up speed, and Update sets
 * it to 5 on any key. Update also prints Gold every frame, and the static instance lets the
 * objective slots read this screen.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Timeline;

public class formLevelCompleted : MonoBehaviour {

    /// <summary>
    /// Set in OnEnable, and ObjectiveCompleted.Count reads Gold through it.
    /// </summary>
    public static formLevelCompleted instance;
    public float Gem;
    public float Gold;
    public GameObject Leaves1;
    public GameObject Leaves2;

    /// <summary>
    /// Slots are filled in order by CheckObjective, and after the checks any slot below index 4
    /// that was not filled is hidden.
    /// </summary>
    public ObjectiveCompleted[] Objectives;

    public GameObject btContinue;

    public TextMeshPro labelTimeGold;
    public TextMeshPro labelTitle;
    public TextMeshPro lbLevelGem;
    public GameObject lbLevelXP;
    public GameObject lbLevelXPMax;
    public TextMeshPro lbLevelGold;
    public TextMeshPro lbMovements;
    public TextMeshPro lbTime;
    public TextMeshPro lbTimeLimit;
    public ParticleSystem ParticleSystem;

    /// <summary>
    /// Normally 1, and set to 5 by Update on any key press. Waits are divided by it, and count-ups
    /// advance by deltaTime times it.
    /// </summary>
    public float Turbo = 1f;

    public formLevelCompleted() {
    }

    private void Start() {
    }

    private void OnEnable() {
        base.StartCoroutine("DoTheMagic", 0.5f);
        ParticleSystem.gameObject.SetActive(true);
        // Gold starts at the level's gold reward, and Update shows it truncated as " x N".
        this.Gold = Board.board.Info.LevelGold;
        instance = this;
        this.lbLevelGem.text = "x 0";
        this.labelTitle.SetText(LocalizationManager.GetTranslation("levelcompleted"), Main.main.player.Level);
        // Both XP labels start at zero scale so that DoTheMagic can bounce one of them in at the
        // end.
        this.lbLevelXP.transform.localScale = new Vector3(0f, 0f, 1f);
        this.lbLevelXPMax.transform.localScale = new Vector3(0f, 0f, 1f);
        // The leaves appear one second after enable, through PlayLeaves.
        base.Invoke("PlayLeaves", 1f);
        // The event name carries the level number, so level 12 gives "LevelCompleted 12", with
        // play time and move count sent as parameters.
        string eventName = "LevelCompleted " + Main.main.player.Level;
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("time", Board.board.Statistics.TimePlaying);
        eventData.Add("movements", Board.board.Statistics.Movements);
        Analytics.CustomEvent(eventName, eventData);        
    }

    public void PlayLeaves() {
        this.Leaves1.gameObject.SetActive(true);
        this.Leaves2.gameObject.SetActive(true);
    }

    public IEnumerator DoTheMagic() {
        Board.board.HideAllTokenStillVisible();
        this.labelTimeGold.gameObject.SetActive(false);
        this.lbMovements.gameObject.SetActive(false);
        this.lbTimeLimit.gameObject.SetActive(false);
        // The gem row shows only when the level had a gem goal, that is, when the remaining plus
        // completed gem count is above zero.
        this.lbLevelGem.transform.parent.gameObject.SetActive((Board.board.Objectives.Gem.Qtde + Board.board.Objectives.Gem.QtdeCompleted > 0));
        if (Main.main.player.GameMode == GameMode.gmTimed) {
            int timeLimitSec = Board.board.Info.TimeLimit;
            // The limit in seconds is shown as minutes and seconds, so 125 gives "2:05".
            lbTimeLimit.text = string.Format("{0}:{1:00}", timeLimitSec / 60, timeLimitSec % 60);
        }
        else {
            lbTimeLimit.text = LocalizationManager.GetTranslation("NA");
        }
        this.btContinue.SetActive(false);
        yield return new WaitForSeconds(0.5f / Turbo);
        float timeFraction = 0f;
        // The fraction grows by deltaTime times Turbo and is clamped to 1. The count takes about
        // one second at Turbo 1 and 0.2 s at Turbo 5, and the last frame shows the full play time.
        while (timeFraction < 1f) {
            timeFraction = Mathf.Clamp(timeFraction + Time.deltaTime * Turbo, 0f, 1f);
            // Seconds are truncated before formatting, so 95.7 s at fraction 1 shows "1:35".
            TimeSpan ts = TimeSpan.FromSeconds((int)(Board.board.Statistics.TimePlaying * timeFraction));
            lbTime.text = string.Format("{0}:{1:D2}", ts.Minutes, ts.Seconds);
            MasterAudio.PlaySound("sfx-results-number-increase");
            yield return null;
        }
        yield return new WaitForSeconds(0.3f / Turbo);
        this.lbTimeLimit.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f / Turbo);
        if (Main.main.player.GameMode == GameMode.gmTimed) {
            // The bonus is a third of the unused seconds, rounded up. A 120 s limit with 100 s
            // played gives ceil(20/3) = 7 gold, spawned 50 units right of the time-limit label.
            var timeGold = Mathf.CeilToInt((Board.board.Info.TimeLimit - Board.board.Statistics.TimePlaying) / 3f);
            labelTimeGold.SetText("+{0}",timeGold);
            labelTimeGold.gameObject.SetActive(true);
            MasterAudio.PlaySound("sfx-frame-show");
            CoinBonusLevelCompleted.Spawn(timeGold, GameUtils.Translate(lbTimeLimit.transform.position, 50, 0, 0), "gold");
        }
        yield return new WaitForSeconds(0.3f / Turbo);
        this.lbMovements.gameObject.SetActive(true);
        float movesFraction = 0f;
        while (movesFraction < 1f) {
            movesFraction = Mathf.Clamp(movesFraction + Time.deltaTime * Turbo, 0f, 1f);
            // The shown count is the fraction times the total, truncated, so only the final frame
            // at fraction 1 shows the exact move count.
            lbMovements.text = ((int)(movesFraction*Board.board.Statistics.Movements)).ToString();
            MasterAudio.PlaySound("sfx-results-number-increase");
            yield return null;
        }

        yield return new WaitForSeconds(0.3f / Turbo);
        // Delay accumulates: the first slot pops in after 0.5/Turbo, and each later one waits a
        // further 1/Turbo.
        float Delay = (0.5f/Turbo);
        int ObjectiveIndex=0;
        // The order of these calls fixes the slot order: five token goals, then the special token,
        // the gem and the butterfly. Goals with a Qtde of zero take no slot.
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token1);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token2);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token3);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token4);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token5);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.SpecialToken1);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Gem);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Butterfly);

        while (ObjectiveIndex < 4) {
            this.Objectives[ObjectiveIndex].Hide();
            ObjectiveIndex++;
        }
        // Waits (Delay + 2) / Turbo so that the objective rows finish their pop-ins and counts
        // before the XP badge appears.
        yield return new WaitForSeconds((Delay + 2f) / Turbo);
        // At XP level 37 or higher, the max badge bounces in and, when its tween ends, 100 gold
        // spawns 20 units right of the XP label. Otherwise only the normal XP label bounces in.
        if (Main.main.player.XPLevel >= 37) {
            this.lbLevelXPMax.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce).OnComplete(()=> {
                CoinBonusLevelCompleted.Spawn(100, new Vector3(this.lbLevelXP.transform.position.x+20, this.lbLevelXP.transform.position.y, this.lbLevelXP.transform.position.z), "gold");
            });            
        } else {
            this.lbLevelXP.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }
        MasterAudio.PlaySound("sfx_ghost");

        yield return new WaitForSeconds(0.5f / Turbo);
        this.btContinue.SetActive(true);
        // The button is reset to zero scale before the bounce so that it grows in, and it only
        // becomes active at the very end of the sequence.
        this.btContinue.transform.localScale = new Vector3(0f,0f,1f);
        this.btContinue.transform.DOScale(Vector3.one, 0.5f/Turbo).SetEase(Ease.OutBounce);
        MasterAudio.PlaySound("sfx-frame-show");
        // Brings the "Music" playlist back to volume 1 over three seconds.
        MasterAudio.FadePlaylistToVolume("Music",1,3);
    }

    /// <summary>
    /// Fills the next slot only when the goal's Qtde is above zero, advancing both refs. Goal art
    /// names map to token sprite names; for example, "goal_gem" becomes "gem", which
    /// ObjectiveCompleted.Count checks to pay gems instead of gold. Any other sprite name passes
    /// through unchanged.
    /// </summary>
    void CheckObjective(ref int ObjectiveIndex, ref float Delay, BoardObjective _objective) {
        if (_objective.Qtde > 0) {
            string spriteName = string.Empty;
            if (_objective.LevelObjective.ObjectiveSprite.CurrentSprite.name == "goal_gold") {
                spriteName = "token_special_1";
            } else if (_objective.LevelObjective.ObjectiveSprite.CurrentSprite.name == "goal_butterfly") {
                spriteName = "silver_butterfly04";
            } else if (_objective.LevelObjective.ObjectiveSprite.CurrentSprite.name == "goal_gem") {
                spriteName = "gem";
            } else {
                spriteName = _objective.LevelObjective.ObjectiveSprite.CurrentSprite.name;
            }            
            Objectives[ObjectiveIndex].Show(spriteName, Delay, _objective.Qtde, _objective.Gold());
            Delay += (1f / Turbo);
            ObjectiveIndex++;
        }
    }

    void Update() {
        this.lbLevelGold.text = " x " + (int)Gold;
        // A held key speeds up every wait and count-up that starts after this point.
        if (Input.anyKey) {
            Turbo = 5f;
        }
    }
}
