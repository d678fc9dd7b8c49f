/*
 * Drives one shop card for a plant or object. It shows the price in gems or coins, the XP gained
 * and how many copies are already placed. Update refreshes the placed count from the grid list and
 * redraws the labels every frame. ShowInfo and CloseInfo tween an info back face in and out, while
 * BuyItem is empty here and left for subclasses to override.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class BuyCard : MonoBehaviour
{
    private bool AnimatingLabel;
    public BuyCardInterface BaseInterface;
    public string id = string.Empty;
    public int QtdeMaxima;
    /// <summary>
    /// Count of this id on the grid; UpdateQtde overwrites it every frame.
    /// </summary>
    public int QtdeNaCena;
    public CSprite prefabObject;
    /// <summary>
    /// Set by ShowInfo and shared by all cards, so opening another card replaces it; CloseInfo does
    /// not clear it.
    /// </summary>
    public static BuyCard VisibleCard;

    public virtual void Start()
    {
        UpdatePrice();
    }

    /// <summary>
    /// The gem price wins when both prices are set: PriceGem 5 and PriceCoin 100 shows 5 with the
    /// gem icon. If both prices are zero, neither branch runs and the labels keep their earlier
    /// text and icon.
    /// </summary>
    private void UpdatePrice()
    {
        if (prefabObject.Data.PriceGem > 0)
        {
            Main.main.player.SetPriceLabel(BaseInterface.labelPrice, 0, prefabObject.Data.PriceGem);
            BaseInterface.spriteCurrency.SetSprite("gem");
            Main.main.player.SetPriceLabel(BaseInterface.labelPriceBackCard, 0, prefabObject.Data.PriceGem);
            BaseInterface.spriteCurrencyBackCard.SetSprite("gem");
        }
        else if (prefabObject.Data.PriceCoin > 0)
        {
            Main.main.player.SetPriceLabel(BaseInterface.labelPrice, prefabObject.Data.PriceCoin, 0);
            BaseInterface.spriteCurrency.SetSprite("micro_coin_price");
            Main.main.player.SetPriceLabel(BaseInterface.labelPriceBackCard, prefabObject.Data.PriceCoin, 0);
            BaseInterface.spriteCurrencyBackCard.SetSprite("micro_coin_price");
        }
        BaseInterface.labelXP.text = "+" + prefabObject.Information.XPonBuy;
        BaseInterface.labelXPFront.text = "+" + prefabObject.Information.XPonBuy;
    }

    public void ShowHelpArrow()
    {
        BaseInterface.ArrowTutorial.gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks only the currency the card shows, so with a gem price the coin balance is ignored.
    /// </summary>
    public bool TemDinheiroSuficiente()
    {
        if (prefabObject.Data.PriceGem > 0)
        {
            return Main.main.player.Gem >= prefabObject.Data.PriceGem;
        }
        return Main.main.player.Coin >= prefabObject.Data.PriceCoin;
    }

    public virtual void Update()
    {
        if (!Application.isPlaying)
        {
            return;
        }
        UpdateQtde();
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        UpdatePrice();
        BaseInterface.labelYouHave.text = QtdeNaCena.ToString();
        // Hides the parent of the front owned-count label, so that badge appears only once at
        // least one copy is placed; the back-card count stays visible.
        BaseInterface.labelYouHave.transform.parent.gameObject.SetActive(QtdeNaCena > 0);
        BaseInterface.labelYouHaveBackCard.text = QtdeNaCena.ToString();
    }

    /// <summary>
    /// Grows the label by deltaTime on each axis every frame until x passes the original plus 0.2,
    /// then shrinks it until x drops below the original, and finally snaps to the original uniform
    /// scale. At 60 fps each phase takes about 12 frames (0.2 / 0.0167).
    /// </summary>
    public IEnumerator PulaPorqueNaoTemMaisAnimation(TextMeshPro label)
    {
        AnimatingLabel = true;
        var originalScale = label.gameObject.transform.localScale.x;
        while (label.gameObject.transform.localScale.x <= originalScale + 0.2f)
        {
            label.gameObject.transform.localScale = new Vector3(label.gameObject.transform.localScale.x + Time.deltaTime,
                label.gameObject.transform.localScale.y + Time.deltaTime,
                label.gameObject.transform.localScale.z + Time.deltaTime);
            yield return null;
        }
        while (label.gameObject.transform.localScale.x >= originalScale)
        {
            label.gameObject.transform.localScale = new Vector3(label.gameObject.transform.localScale.x - Time.deltaTime,
                label.gameObject.transform.localScale.y - Time.deltaTime,
                label.gameObject.transform.localScale.z - Time.deltaTime);
            yield return null;
        }
        label.gameObject.transform.localScale = new Vector3(originalScale, originalScale, originalScale);
        AnimatingLabel = false;
    }

    public virtual void BuyItem(tk2dUIItem obj = null)
    {
    }

    /// <summary>
    /// Zeroes the swipe velocity of both shop scroll areas, then grows the back card from 0.3 x
    /// 0.42 to full size. At the same time it moves the card to 157 units right of this card's
    /// grandparent, at a fixed y and z.
    /// </summary>
    protected void ShowInfo(tk2dUIItem obj)
    {
        VisibleCard = this;
        interfaceGardenPlants.instance.ScrollAreaGardenPlants.swipeCurrVelocity = 0f;
        interfaceGardenPlants.instance.ScrollAreaManMade.swipeCurrVelocity = 0f;
        BaseInterface.BackCard.transform.localScale = new Vector3(0.3f, 0.42f, 1f);
        BaseInterface.BackCard.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        BaseInterface.BackCard.transform.DOMove(new Vector3(transform.parent.parent.transform.position.x + 157f, -42f, -100f), 0.5f)
            .SetEase(Ease.OutBack);
        BaseInterface.BackCard.gameObject.SetActive(true);
        MasterAudio.PlaySound("sfx_menu_in");
        GardenTutorial.instance.CloseAllArrows(true);
    }

    /// <summary>
    /// Deactivates the back card only in the tween's completion callback, so the shrinking
    /// animation stays visible.
    /// </summary>
    protected void CloseInfo(tk2dUIItem obj = null)
    {
        BaseInterface.BackCard.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack);
        BaseInterface.BackCard.transform.DOLocalMove(new Vector3(53f, 140f, -100f), 0.5f).SetEase(Ease.InBack).OnComplete(DisableBackCard);
        MasterAudio.PlaySound("sfx_menu_out");
    }

    private void DisableBackCard()
    {
        BaseInterface.BackCard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts the grid objects that carry this card's id, then redraws the labels.
    /// </summary>
    internal void UpdateQtde()
    {
        QtdeNaCena = IsoManager.instance.GridObjectList.QtdeNaCena(id);
        UpdateLabel();
    }
}
