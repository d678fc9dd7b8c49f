/*
 * Shows tutorial and story hints one at a time in the garden scene. Each FixedUpdate walks an
 * ordered chain of conditions, and the first CheckTutorial call that shows a message ends the
 * pass, so earlier entries take priority. Each hint's flag in the player's Messages is passed by
 * ref and set when shown, so a hint appears once. CheckTutorial also pops in the named arrow, and
 * AutoHide arrows scale away when GameUtils raises OnClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class GardenTutorial : MonoBehaviour
{
    static public GardenTutorial instance;
    public List<ArrowTutorial> ArrowTutorialsList = new List<ArrowTutorial>();
    /// <summary>
    /// These flags gate the ManMade and Halloween hints; nothing in this class sets them.
    /// </summary>
    public bool ManMadeUnlocked = false;
    public bool HalloweenUnlocked = false;
    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Seconds counted in fixed steps; no hint is tried until it reaches 2.
    /// </summary>
    public float PlayingTickCount;
    void Start() { }

    void FixedUpdate()
    {
        // The counter pauses only when the UI is blocked and a modal dialog is open at the same
        // time.
        if(Main.main.BlockedUITickCount > 0 && GameUtils.ModalDialogs.Count > 0)
        {
            return;
        }
        PlayingTickCount += Time.fixedDeltaTime;
        if (PlayingTickCount < 2)
            return;
        // The first three hints need no earlier step. CheckTutorial refuses while the tutorial
        // dialog is open, so hint 2 appears on a later pass, after hint 1's dialog closes.
        if (CheckTutorial(ref Main.main.player.Messages.tutorial_garden1, "tutorial_garden1", TutorialPerson.Princess))
            return;

        if (CheckTutorial(ref Main.main.player.Messages.tutorial_garden2, "tutorial_garden2", TutorialPerson.Jack))
            return;

        if (CheckTutorial(ref Main.main.player.Messages.tutorial_garden3, "tutorial_garden3", TutorialPerson.Princess, "arrow_play"))
            return;

        // Mandando a Priness clicar na loja
        if (Main.main.player.Messages.tutorial_garden2 && Main.main.player.Coin > 0 && CheckTutorial(ref Main.main.player.Messages.tutorial_garden4, "tutorial_garden4", TutorialPerson.Princess, "arrow_buy"))
            return;

        // Later hints chain on earlier flags: 5 needs 4 and a plant, 7 needs 4 and the plant
        // interface open, and 8 needs 7 and a visible card showing its back.
        if (Main.main.player.Messages.tutorial_garden4 && Garden.garden.GardenRuntime.Plants > 0 && CheckTutorial(ref Main.main.player.Messages.tutorial_garden5, "tutorial_garden5", TutorialPerson.Princess))
            return;

        if (Main.main.player.Messages.tutorial_garden4 && interfaceGardenPlants.instance != null && interfaceGardenPlants.instance.gameObject.activeSelf && CheckTutorial(ref Main.main.player.Messages.tutorial_garden7, "tutorial_garden7", TutorialPerson.Princess, "arrow_selectcard"))
            return;

        if (Main.main.player.Messages.tutorial_garden7 && interfaceGardenPlants.instance != null && BuyCard.VisibleCard && BuyCard.VisibleCard.BaseInterface.BackCard.gameObject.activeSelf && CheckTutorial(ref Main.main.player.Messages.tutorial_garden8, "tutorial_garden8", TutorialPerson.Princess))
        {
            // This hint passes no arrow name; the card's own help arrow is shown instead.
            BuyCard.VisibleCard.ShowHelpArrow();
            return;
        }

        // Hint 9 waits for an object following the mouse while the plant interface is closed.
        if (Main.main.player.Messages.tutorial_garden8 && IsoManager.instance.MouseHoverFollowing != null)
            if (interfaceGardenPlants.instance != null && !interfaceGardenPlants.instance.gameObject.activeSelf)
                if (CheckTutorial(ref Main.main.player.Messages.tutorial_garden9, "tutorial_garden9", TutorialPerson.Princess, "arrow_confirm"))
                    return;

        // Besides the UI gates inside CheckTutorial, this also requires no hover object and no
        // modal dialog.
        if (
            Main.main.player.Messages.tutorial_garden9
            && ManMadeUnlocked
            && IsoManager.instance.MouseHoverFollowing == null
            && GameUtils.ModalDialogs.Count == 0
            && Main.main.BlockedUITickCount <= 0
            && !UIScript.garden.interfaceLevelUp.gameObject.activeSelf
            && CheckTutorial(ref Main.main.player.Messages.tutorial_garden10, "tutorial_garden10", TutorialPerson.Jack, "arrow_buy"))
            return;

        if (Main.main.player.Messages.tutorial_garden10 && interfaceGardenPlants.instance != null && interfaceGardenPlants.instance.gameObject.activeSelf && CheckTutorial(ref Main.main.player.Messages.tutorial_garden11, "tutorial_garden11", TutorialPerson.Jack, "arrow_manmade"))
            return;

        if (
            HalloweenUnlocked
            && IsoManager.instance.MouseHoverFollowing == null
            && GameUtils.ModalDialogs.Count == 0
            && Main.main.BlockedUITickCount <= 0
            && !UIScript.garden.interfaceLevelUp.gameObject.activeSelf
            && CheckTutorial(ref Main.main.player.Messages.tutorial_garden12, "tutorial_garden12", TutorialPerson.Jack, "arrow_buy"))
            return;

        if (Main.main.player.Messages.tutorial_garden12 && interfaceGardenPlants.instance != null && interfaceGardenPlants.instance.gameObject.activeSelf && CheckTutorial(ref Main.main.player.Messages.tutorial_garden13, "tutorial_garden13", TutorialPerson.Jack, "arrow_halloween"))
            return;

        // Hint 6 needs only hint 5, but it sits below the earlier hints, so it shows on a pass
        // where none of them fired.
        if (Main.main.player.Messages.tutorial_garden5 && CheckTutorial(ref Main.main.player.Messages.tutorial_garden6, "tutorial_garden6", TutorialPerson.Jack, "arrow_xp"))
            return;
        if (Main.main.player.Messages.tutorial_garden6 && Main.main.player.Level > 3 && CheckTutorial(ref Main.main.player.Messages.tutorial_garden_pathway, "tutorial_garden_pathway", TutorialPerson.Jack, "arrow_pathway"))
            return;

        if (Main.main.player.Gem > 0 && CheckTutorial(ref Main.main.player.Messages.tutorial_garden_gem, "tutorial_garden_gem", TutorialPerson.Jack, "arrow_gem"))
            return;

        if (Main.main.player.XPLevel >= 20 && CheckTutorial(ref Main.main.player.Messages.tutorial_newgardens, "dialognewgardens", TutorialPerson.Princess, "arrow_gardens"))
            return;

        // The queen hints rise by level and are tried in order. A player loading at level 20
        // qualifies for 1 to 4 and sees them one per pass, each after the previous dialog closes.
        if (
            Main.main.player.Level > 10
            && CheckTutorial(ref Main.main.player.Messages.queengarden1, "queengarden1", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 13
            && CheckTutorial(ref Main.main.player.Messages.queengarden2, "queengarden2", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 16
            && CheckTutorial(ref Main.main.player.Messages.queengarden3, "queengarden3", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 18
            && CheckTutorial(ref Main.main.player.Messages.queengarden4, "queengarden4", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 21
            && CheckTutorial(ref Main.main.player.Messages.queengarden5, "queengarden5", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 24
            && CheckTutorial(ref Main.main.player.Messages.queengarden14, "queengarden14", TutorialPerson.Princess))
            return;

        // The fountain hint depends on CSprite.TemFountain rather than on a level.
        if (
            CSprite.TemFountain
            && CheckTutorial(ref Main.main.player.Messages.queengarden7, "queengarden7", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 35
            && CheckTutorial(ref Main.main.player.Messages.queengarden8, "queengarden8", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 45
            && CheckTutorial(ref Main.main.player.Messages.queengarden9, "queengarden9", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 55
            && CheckTutorial(ref Main.main.player.Messages.queengarden10, "queengarden10", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 65
            && CheckTutorial(ref Main.main.player.Messages.queengarden11, "queengarden11", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 75
            && CheckTutorial(ref Main.main.player.Messages.queengarden12, "queengarden12", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 85
            && CheckTutorial(ref Main.main.player.Messages.queengarden13, "queengarden13", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 95
            && CheckTutorial(ref Main.main.player.Messages.queengarden6, "queengarden6", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 105
            && CheckTutorial(ref Main.main.player.Messages.queengarden15, "queengarden15", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 115
            && CheckTutorial(ref Main.main.player.Messages.queengarden16, "queengarden16", TutorialPerson.Princess))
            return;

        // queengarden17 needs level above 30 but is checked after the level 35 to 115 hints, so a
        // player above those levels sees them first.
        if (
            Main.main.player.Level > 30
            && CheckTutorial(ref Main.main.player.Messages.queengarden17, "queengarden17", TutorialPerson.Princess))
            return;
        // Both bench hints need TotalChar1 and TotalChar2 assigned; bench2 follows bench1 on a
        // later pass.
        if (
            Garden.garden.TotalChar1 != null
            && Garden.garden.TotalChar2 != null)
        {
            if (
                CheckTutorial(ref Main.main.player.Messages.queensgardenbench1, "queensgardenbench1", TutorialPerson.Jack))
                return;

            if (
                CheckTutorial(ref Main.main.player.Messages.queensgardenbench2, "queensgardenbench2", TutorialPerson.Princess))
                return;
        }

        // ending shows once XPLevel reaches Main.MaxXPLevel, and endingjack shows past level 132.
        if (
            Main.main.player.XPLevel >= Main.MaxXPLevel
            && CheckTutorial(ref Main.main.player.Messages.ending, "ending", TutorialPerson.Princess))
            return;

        if (
            Main.main.player.Level > 132
            && CheckTutorial(ref Main.main.player.Messages.endingjack, "endingjack", TutorialPerson.Jack))
            return;

    }

    /// <summary>
    /// Returns true only when a message was shown on this call. All UI gates must be clear: no
    /// tutorial dialog, no UI block, no level-up screen, no XP bar animation and no gardens dialog.
    /// The hint must also be allowed: help is on, or the text is a queen story or one of the four
    /// core hints. On any failure the flag is left unset, so the hint is retried on later steps.
    /// </summary>
    public bool CheckTutorial(ref bool TutorialToCheck, string TutorialText, TutorialPerson _person, string _ArrowName = "")
    {
        if (!UIScript.garden.dialogTutorial.gameObject.activeSelf
            && Main.main.BlockedUITickCount <= 0
            && !UIScript.garden.interfaceLevelUp.gameObject.activeSelf
            && !XPBar.instance.Animating
            && !UIScript.garden.dialogGardens.activeSelf
            )
        {
            if (
                Main.main.player.ShowHelp
                || TutorialText.Contains("queengarden")
                || TutorialText.Contains("queensgarden")
                || TutorialText.In("tutorial_garden1", "tutorial_garden2", "tutorial_garden3", "tutorial_garden5")
                )
            {
                // While the store dialog is open, only the store-related hints listed here may
                // show; the rest wait.
                if (
                    UIScript.garden.dialogStore.activeSelf
                    && !TutorialText.In("tutorial_garden4", "tutorial_garden7", "tutorial_garden8", "tutorial_garden10", "tutorial_garden11", "tutorial_garden12", "tutorial_garden13")
                   )
                {
                    return false;
                }
                if (!TutorialToCheck)
                {
                    // Setting the ref flag marks the hint as seen in the player's Messages; the
                    // localized text gets the player's name in place of {0}.
                    TutorialToCheck = true;
                    UIScript.garden.dialogTutorial.Show(string.Format(I2.Loc.LocalizationManager.GetTranslation(TutorialText), Main.main.player.Name), _person);
                    // While BlockedUITickCount stays above zero, the gate above rejects further
                    // hints.
                    Main.main.SetBlockedUITickCount(0.5f);
                    // Only the first live arrow with a matching object name pops in from zero
                    // scale with an overshoot ease; if none matches, no arrow appears.
                    if (_ArrowName != string.Empty)
                    {
                        foreach (ArrowTutorial _ArrowTut in ArrowTutorialsList)
                        {
                            if (_ArrowTut && _ArrowTut.name == _ArrowName)
                            {
                                _ArrowTut.gameObject.SetActive(true);
                                _ArrowTut.transform.localScale = Vector3.zero;
                                _ArrowTut.gameObject.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
                                break;
                            }
                        }
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Subscribed while enabled and removed on disable, so a disabled tutorial does not react when
    /// a dialog closes.
    /// </summary>
    public void OnEnable()
    {
        GameUtils.OnClose += CloseArrows;
    }
    public void OnDisable()
    {
        GameUtils.OnClose -= CloseArrows;
    }

    /// <summary>
    /// Fits the parameterless OnClose event and closes only AutoHide arrows.
    /// </summary>
    public void CloseArrows()
    {
        CloseAllArrows();
    }

    /// <summary>
    /// By default only arrows marked AutoHide close; passing true closes every active arrow. Each
    /// one scales to zero and then calls DisableNow.
    /// </summary>
    public void CloseAllArrows(bool AllArrows = false)
    {
        foreach (ArrowTutorial _ArrowTut in this.ArrowTutorialsList)
        {
            if (_ArrowTut.gameObject.activeSelf && (_ArrowTut.AutoHide || AllArrows))
            {
                _ArrowTut.gameObject.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(_ArrowTut.DisableNow);
            }
        }
    }

}
