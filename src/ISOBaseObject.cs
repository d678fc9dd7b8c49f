/*
 * Drives the floating panel over an already placed, selected object. OnEnable names the object and
 * shows the flip and buy-another buttons only when its Information allows them. Each frame, Update
 * keeps the panel 100 units below the object's grid cell and nudges the camera so the buttons stay
 * in view. It also refreshes prices and XP and greys out buttons the player can't afford. Every
 * handler acts on IsoManager.instance.SelectedBuilding.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using DarkTonic.MasterAudio;

public class ISOBaseObject : MonoBehaviour {

	public tk2dSprite BuyCurrency;
	public tk2dSprite RemoveCurrency;
	public TextMeshPro BuyPriceLabel;
	public TextMeshPro BuyXPLabel;
	public TextMeshPro LabelName;
	public TextMeshPro RemovePriceLabel;
	public TextMeshPro RemoveXPLabel;
	public tk2dUIItem btBuyAnother;
	public tk2dUIItem btFlip;
	public tk2dUIItem btRemove;
	public GameObject Buttons;

	void Start () {
		btBuyAnother.OnClickUIItem += BuyAnother;
		btFlip.OnClickUIItem += Flip;
		btRemove.OnClickUIItem += Remove;

		// Running Update once sets the labels and position before the first frame is drawn.
		Update();
	}

	void OnEnable()
	{
		MasterAudio.PlaySound("click");

		// With nothing selected, the previous label text and button states stay as they were.
		if(IsoManager.instance.SelectedBuilding != null)
		{
			LabelName.text = LocalizationManager.GetTranslation(IsoManager.instance.SelectedBuilding.MyName);
			btFlip.gameObject.SetActive(IsoManager.instance.SelectedBuilding.Information.CanFlip);
			btBuyAnother.gameObject.SetActive(IsoManager.instance.SelectedBuilding.Information.CanBuyAnother);
		}
	}

	void Update () {
		if(IsoManager.instance.SelectedBuilding != null)
		{
			IsoManager.instance.AdjustCameraIfNeed(btRemove.gameObject);
			IsoManager.instance.AdjustCameraIfNeed(btBuyAnother.gameObject);
			IsoManager.instance.AdjustCameraIfNeed(LabelName.gameObject);

			if(btRemove.gameObject.activeSelf)
			{
				// Removal is always priced and checked in coins, whatever currency bought the
				// object.
				Main.main.player.SetPriceLabel(RemovePriceLabel, (int)IsoManager.instance.SelectedBuilding.GetComponent<BaseSprite>().Information.RemoveValue, 0);
				RemoveXPLabel.text = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Information.XPonRemove.ToString();
				RemoveCurrency.SetSprite("micro_coin_price");
				btRemove.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Coin >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Information.RemoveValue;
			}

			if(btBuyAnother.gameObject.activeSelf)
			{
				string nomemoeda = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency;

				// The currency sprite name also serves as the currency key: "micro_coin_price"
				// means coins, and anything else is checked against Gem.
				if(nomemoeda == "micro_coin_price")
				{
					Main.main.player.SetPriceLabel(BuyPriceLabel, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue, 0);
					btBuyAnother.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Coin >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
				}
				else
				{
					Main.main.player.SetPriceLabel(BuyPriceLabel, 0, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue);
					btBuyAnother.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Gem >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
				}

				BuyXPLabel.text = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Information.XPonBuy.ToString();
				BuyCurrency.SetSprite(IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency);
			}

			// The placement panel uses the same offset, so the two panels appear in the same spot.
			this.transform.position = new UnityEngine.Vector3(IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.x, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.y - 100, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.z);
			// The buttons are hidden while the object is being moved.
			Buttons.gameObject.SetActive(!IsoManager.instance.SelectedBuilding.Moving);
		}
	}

	void BuyAnother(tk2dUIItem obj)
	{
		// Passes true for a repeat purchase, where shop cards pass false.
		IsoManager.instance.prepareToBuildAndWaitPosition(IsoManager.instance.SelectedBuilding.MyPrefabName, true);
	}

	void Flip(tk2dUIItem obj)
	{
		IsoManager.instance.SelectedBuilding.GetComponent<BaseSprite>().Flip(1, true);
		MasterAudio.PlaySound("flip");
	}

	void Remove(tk2dUIItem obj)
	{
		IsoManager.instance.SelectedBuilding.PleaseRemove(false);
		// Clearing the selection makes Update skip its work until something else is selected.
		IsoManager.instance.SelectedBuilding = null;
	}
}
