/*
 * Shows the player's XP level and progress. Whenever the displayed value differs from the real XP,
 * it tweens toward it over one second. Animating prevents a new tween from starting mid-tween, so
 * a change during a tween is picked up after it ends. At the maximum level it shows the localized
 * max text and a full bar.
 */
using UnityEngine;

using I2.Loc;

using TMPro;

using DG.Tweening;

    public class XPBar : MonoBehaviour
    {
        public tk2dClippedSprite Bar;
        public TextMeshPro XPLabel;
        public TextMeshPro XPValue;

        public static XPBar instance;

        public string Max;

        public float XPAnimValue = 0;

        public bool Animating;

    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
        {
            Max = LocalizationManager.GetTranslation("maxxp");
            XPAnimValue = Main.main.player.XP;
        }
	
        void FixedUpdate()
        {

            // The tween targets the XP value read at its start. A later change is caught on a
            // following tick once Animating is false.
            if (XPAnimValue != Main.main.player.XP && !Animating)
            {
                Animating = true;

                DOTween.To(() => XPAnimValue, x => XPAnimValue = x, Main.main.player.XP, 1).SetEase(Ease.InOutCirc).OnComplete(
                    ()=>
                    {
                        Animating = false;
                    });
            }

            if (Main.main.player.XPLevel < Main.MaxXPLevel)
            {
                XPLabel.text = Main.main.player.XPLevel.ToString();

                XPValue.SetText("{0}/{1}", Mathf.Round(XPAnimValue),GameEconomy.XPToLevelUp(Main.main.player.XPLevel));

                // The clip width is the displayed XP divided by the XP needed, clamped to 0–1. For
                // example, 150 of 300 shows half the bar.
                Bar.ClipRect = new Rect(0, 0, Mathf.Clamp(XPAnimValue / GameEconomy.XPToLevelUp(Main.main.player.XPLevel),0,1),1);
            }
            else
            {
                XPLabel.text = Max;
                XPValue.text =  string.Empty;

                Bar.ClipRect = new Rect(0, 0, 1, 1);
            }
        }
    }
