/*
 * Drives the toolbar shown while placing pathways or ponds. It keeps its own copy of the
 * IsoManager paving card, so the pathway button can put that card back after delete mode. Each
 * frame it keeps the toggle buttons, icon and price in step with the card IsoManager is placing.
 * Back and ClosePathWay end placement by clearing that card and returning IsoManager to normal
 * operation.
 */
using UnityEngine;
using TMPro;

public class interfacePathWay : MonoBehaviour
{
    /// <summary>
    /// Static reference assigned in Awake, through which other code reaches the toolbar.
    /// </summary>
    public static interfacePathWay instance;
    public tk2dSprite BtPathWayOff;
    public tk2dSprite BtPathWayOn;
    public bool Deleting;
    public BuyPlantCard PathWaySendoConstruida;
    public tk2dUIToggleButton btDelete;
    public tk2dUIToggleButton btPathWay;
    public TextMeshPro labelLeft;
    public TextMeshPro labelRight;
    public TextMeshPro labelPathWayCoin;
    public TextMeshPro labelPathWayXP;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        transform.Find("btBack").GetComponent<tk2dUIItem>().OnClickUIItem += Back;
    }

    public void OnEnable()
    {
        // OnEnable expects IsoManager to already hold a paving card; the copy taken here is what
        // Pathway puts back when delete mode ends.
        PathWaySendoConstruida = IsoManager.instance.PathWaySendoConstruida;
        if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
            labelLeft.text = I2.Loc.LocalizationManager.GetTranslation("pond");
        else
            labelLeft.text = I2.Loc.LocalizationManager.GetTranslation("pathway");
    }

    public void OnDisable()
    {
        Deleting = false;
        // Index -1 leaves neither toggle selected, so the next opening starts with neither delete
        // nor pathway chosen.
        gameObject.GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex = -1;
    }

    void Update()
    {
        // In delete mode only the delete toggle is forced on; quantity and prices are refreshed
        // only outside it.
        if (IsoManager.instance.PathWaySendoConstruida != null)
            if (Deleting)
                btDelete.IsOn = true;
            else
            {
                IsoManager.instance.PathWaySendoConstruida.UpdateQtde();
                // SpriteName "s" shows the pathway icon, price and XP reward; "p" shows the pond
                // icon and price.
                if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "s")
                {
                    btPathWay.IsOn = true;
                    BtPathWayOff.SetSprite("pathway_avatar");
                    BtPathWayOn.SetSprite("pathway_avatar");
                    Main.main.player.SetPriceLabel(labelPathWayCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceGem);
                    labelPathWayXP.text = "x" + IsoManager.instance.PathWaySendoConstruida.prefabObject.Information.XPonBuy;
                }
                if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
                {
                    btPathWay.IsOn = true;
                    BtPathWayOff.SetSprite("pond_avatar");
                    BtPathWayOn.SetSprite("pond_avatar");
                    Main.main.player.SetPriceLabel(labelPathWayCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceGem);
                }
            }
    }

    public void Delete()
    {
        labelRight.text = string.Empty;
        labelLeft.text = I2.Loc.LocalizationManager.GetTranslation("deletepatway");
        // Only sets the flag; Update then keeps btDelete on until Pathway or OnDisable clears it.
        Deleting = true;
    }

    public void Pathway()
    {
        labelRight.text = string.Empty;
        // Puts back the card saved in OnEnable before leaving delete mode.
        IsoManager.instance.PathWaySendoConstruida = PathWaySendoConstruida;
        Deleting = false;
        if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
            labelLeft.text = I2.Loc.LocalizationManager.GetTranslation("pond");
        else
            labelLeft.text = I2.Loc.LocalizationManager.GetTranslation("pathway");
    }

    public void Back(tk2dUIItem obj)
    {
        IsoManager.instance.PathWaySendoConstruida = null;
        IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;
    }

    /// <summary>
    /// Same effect as Back, for callers that have no tk2dUIItem to pass.
    /// </summary>
    public void ClosePathWay()
    {
        IsoManager.instance.PathWaySendoConstruida = null;
        IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;
    }
}
