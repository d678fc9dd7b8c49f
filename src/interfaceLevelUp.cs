/*
 * Builds and animates the level-up scroll. Enabling the object does all the setup: it shows the
 * new level, fills UpgradeCardsArea with one CardLevelUp card per buy card unlocked at exactly
 * that level, starts fireworks and runs ShowPergaminho, which grows the scroll and then pops its
 * contents in. CloseLevelUp runs HidePergaminho, which plays the animation in reverse and ends by
 * calling Desativa. Deactivating the object then triggers OnDisable, which refreshes the garden's
 * buy cards after the level change.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;
using TMPro;

public class interfaceLevelUp : MonoBehaviour
{
    public GameObject UpgradeCardsArea;
    public tk2dSpriteCollectionData gardenUpgrade;
    public TextMeshPro labelXPValue;
    public ParticleSystem FireWorks;
    public tk2dSlicedSprite Pergaminho;
    public GameObject labelLevelUp;
    public GameObject Star;
    public tk2dSprite SpriteCaveira;
    public tk2dSprite SpriteStar;
    public tk2dSprite SpriteStarGlow;
    public GameObject labelNewItems;
    public GameObject NewItems;
    public GameObject btContinue;
    public ParticleSystem ParticleSystem;

    private void Awake()
    {
    }

    /// <summary>
    /// The coroutine is started by its name string, so HidePergaminho must keep this exact name.
    /// </summary>
    void CloseLevelUp()
    {
        FireWorks.Stop();
        StartCoroutine("HidePergaminho");
    }

    void Update()
    {
        // Every frame the XP number copies the Star sprite's scale, so any animation on the star
        // scales the label with it.
        labelXPValue.transform.localScale = Star.GetComponent<tk2dSprite>().scale;
    }

    public void OnDisable()
    {
        // Runs each buy card's Update once when the scroll closes, so the shop cards refresh after
        // the level change.
        foreach (BuyPlantCard card in GardenPlants.instance.BuyPlantCards)
            card.Update();
    }

    public void OnEnable()
    {
        // Only the first open modal dialog is closed before the scroll appears.
        if (GameUtils.ModalDialogs.Count > 0)
            GameUtils.CloseDialog(GameUtils.ModalDialogs[0]);
        ParticleSystem.gameObject.SetActive(true);
        MasterAudio.PlaySound("Queen's Garden Halloween - MFX 3 Level Up");
        // At or above Main.MaxXPLevel the label shows the localized "maxxp" text instead of a
        // number.
        if (Main.main.player.XPLevel < Main.MaxXPLevel)
            labelXPValue.text = Main.main.player.XPLevel.ToString();
        else
            labelXPValue.text = LocalizationManager.GetTranslation("maxxp");
        // Cards are laid out left to right, 210 units apart, starting at x = -330. With three
        // unlocked items they sit at -330, -120 and 90, and offsetX ends at 300, which becomes the
        // scroll area's content length.
        int offsetX = -330;
        foreach (Transform item in UpgradeCardsArea.transform)
        {
            // Cards from a previous level-up are cleared. Unity destroys them at the end of the
            // frame, so they are still children while the new ones are added.
            Destroy(item.gameObject);
        }
        // Only items whose unlock level equals the current level get a card, so items unlocked at
        // earlier levels are not listed again.
        foreach (BuyPlantCard card in Garden.garden.GardenPlants.BuyPlantCards)
            if (card.prefabObject.Data.UnlockInfo.XPLevelToUnlock == Main.main.player.XPLevel)
            {
                GameObject backCard = (GameObject)Instantiate(Resources.Load("Prefabs/Garden/Interface/CardLevelUp"));
                // Unlocking any misc or pavings item sets ManMadeUnlocked on GardenTutorial.
                if (card.prefabObject.Data.Category == "misc" || card.prefabObject.Data.Category == "pavings")
                    GardenTutorial.instance.ManMadeUnlocked = true;

                // A paving whose SpriteName is "p" is shown with the pond sprite and the "pond"
                // translation instead of its prefab's own name.
                if (card.pavingObject != null && card.pavingObject.SpriteName == "p")
                {
                    backCard.GetComponent<CardLevelUp>().sprite.SetSprite("pond");
                    backCard.GetComponentInChildren<TextMeshPro>().text = LocalizationManager.GetTranslation("pond");
                }
                else
                {
                    // A non-empty MyCustomSprite overrides the sprite name; the label is always
                    // translated from MyName.
                    backCard.GetComponent<CardLevelUp>().sprite.SetSprite(card.prefabObject.MyCustomSprite == string.Empty ? card.prefabObject.MyName : card.prefabObject.MyCustomSprite);
                    backCard.GetComponentInChildren<TextMeshPro>().text = LocalizationManager.GetTranslation(card.prefabObject.MyName);
                }
                backCard.transform.parent = UpgradeCardsArea.transform;
                backCard.transform.localPosition = new Vector3(offsetX, -115f, -1f);
                backCard.transform.localScale = Vector3.one;
                // FitSprite runs after the card is parented, positioned and scaled, since it
                // shrinks the sprite starting from its current scale.
                backCard.GetComponent<CardLevelUp>().FitSprite();
                backCard.gameObject.SetActive(true);
                offsetX += 210;
            }
        // The content length comes from the final offset, so the scroll range grows with the
        // number of cards added.
        UpgradeCardsArea.transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = offsetX;
        FireWorks.Play();
        // Fireworks stop on their own 6.5 seconds later even if the scroll is still open;
        // CloseLevelUp stops them earlier.
        Invoke("StopFireWorks", 6.5f);
        StartCoroutine("ShowPergaminho");
        // Saves after the unlock flag above may have been set.
        Main.main.Save();
    }

    public IEnumerator HidePergaminho()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_out", 1f, null, 0.1f);
        float Delay = 0;
        // Contents shrink and fade over 0.2 seconds after a 0.1 second delay, so they are gone by
        // 0.3 seconds, before the scroll itself starts closing.
        btContinue.transform.DOScale(Vector3.zero, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack);
        NewItems.transform.DOScale(Vector3.zero, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack);
        labelNewItems.transform.DOScale(Vector3.zero, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack);
        DOTween.ToAlpha(() => SpriteCaveira.color, x => SpriteCaveira.color = x, 0, 0.2f).SetDelay(0.1f);
        DOTween.ToAlpha(() => SpriteStar.color, x => SpriteStar.color = x, 0, 0.2f).SetDelay(0.1f);
        DOTween.ToAlpha(() => SpriteStarGlow.color, x => SpriteStarGlow.color = x, 0, 0.2f).SetDelay(0.1f);
        DOTween.ToAlpha(() => labelXPValue.color, x => labelXPValue.color = x, 0, 0.2f).SetDelay(0.1f);
        labelLevelUp.transform.DOScale(Vector3.zero, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBounce);
        // Shrinking begins only after 0.4 seconds have accumulated, then drops 1500 units per
        // second; from 700 this takes about a third of a second.
        while (Pergaminho.dimensions.y > 200)
        {
            Delay += Time.deltaTime;
            if (Delay >= 0.4f)
            {
                Pergaminho.dimensions = new Vector2(Pergaminho.dimensions.x, Pergaminho.dimensions.y - Time.deltaTime * 1500);
            }
            yield return null;
        }
        // The last frame usually overshoots below 200, so the height is set back to exactly 200
        // before the scale-out.
        Pergaminho.dimensions = new Vector2(Pergaminho.dimensions.x, 200);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_out");
        // Desativa runs only when this final tween completes, so deactivation and OnDisable wait
        // for the whole close animation.
        Pergaminho.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(Desativa);
    }

    void Desativa()
    {
        gameObject.SetActive(false);
    }

    public IEnumerator ShowPergaminho()
    {
        // Every element is reset to its hidden start state (scroll 200 high, scales zero, alphas
        // zero), so each opening starts the same way however the previous close ended.
        Pergaminho.dimensions = new Vector2(800, 200);
        labelLevelUp.transform.localScale = new Vector3(0, 0, 1);
        SpriteCaveira.color = new Color(1, 1, 1, 0); SpriteStar.color = new Color(1, 1, 1, 0); SpriteStarGlow.color = new Color(1, 1, 1, 0);
        labelXPValue.color = new Color(labelXPValue.color.r, labelXPValue.color.g, labelXPValue.color.b, 0);
        labelNewItems.transform.localScale = new Vector3(0, 0, 1);
        NewItems.transform.localScale = new Vector3(0, 0, 1);
        btContinue.transform.localScale = new Vector3(0, 0, 1);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in");
        float Delay = 0;
        Pergaminho.gameObject.transform.localScale = new Vector3(0, 0, 1);
        Pergaminho.gameObject.transform.DOScale(Vector3.one, 0.3f);
        // After a 0.3 second wait the height grows 1200 units per second from 200 to 700, taking
        // about 0.42 seconds, while the scroll also scales up from zero.
        while (Pergaminho.dimensions.y < 700)
        {
            Delay += Time.deltaTime;
            if (Delay >= 0.3f)
            {
                Pergaminho.dimensions = new Vector2(Pergaminho.dimensions.x, Pergaminho.dimensions.y + Time.deltaTime * 1200);
            }
            yield return null;
        }
        // Set to exactly 700 because the last frame overshoots.
        Pergaminho.dimensions = new Vector2(Pergaminho.dimensions.x, 700);
        // Five sounds are scheduled between 0.1 and 1.9 seconds, overlapping the staggered reveals
        // below: title at 0.1 s, new-items label at 0.9 s, cards at 1.3 s and continue button at
        // 1.8 s.
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in", 1f, null, 0.1f);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in", 1f, null, 0.5f);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in", 1f, null, 1.9f);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in", 1f, null, 1.3f);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in", 1f, null, 1.8f);
        labelLevelUp.transform.DOScale(Vector3.one, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack); 
        // The skull, glow and XP number fade to full opacity, while the star stops at alpha 0.39.
        DOTween.ToAlpha(() => SpriteCaveira.color, x => SpriteCaveira.color = x, 1, 0.4f); DOTween.ToAlpha(() => SpriteStar.color, x => SpriteStar.color = x, 0.39f, 0.4f); DOTween.ToAlpha(() => SpriteStarGlow.color, x => SpriteStarGlow.color = x, 1, 0.4f); DOTween.ToAlpha(() => labelXPValue.color, x => labelXPValue.color = x, 1, 0.4f);
        labelNewItems.transform.DOScale(Vector3.one, 0.4f).SetDelay(0.9f).SetEase(Ease.OutBack);
        NewItems.transform.DOScale(Vector3.one, 0.4f).SetDelay(1.3f).SetEase(Ease.OutBack);
        btContinue.transform.DOScale(Vector3.one, 0.4f).SetDelay(1.8f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Called by name through Invoke in OnEnable, so it must keep this exact name.
    /// </summary>
    public void StopFireWorks()
    {
        FireWorks.Stop();
    }

}
