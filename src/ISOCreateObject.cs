/*
 * Drives the confirm/cancel panel shown while a newly bought object waits to be placed. Update
 * follows the selected object's grid cell and shows its coin or gem price. It hides the child UI
 * while a construction is being moved, hides Confirm when the spot is blocked and greys Confirm
 * when the player can't pay. Confirm and Cancel hand the decision to the selected object's Buy or
 * BuyCancel.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using DarkTonic.MasterAudio;

public class ISOCreateObject : MonoBehaviour {

	public tk2dSprite BuyCurrency;
	public TextMeshPro BuyPriceLabel;
	public TextMeshPro LabelName;
	public BaseSprite SelectedSprite;
	public tk2dUIItem btCancel;
	public tk2dUIItem btConfirm;
	public tk2dUIItem btFlip;
	public GameObject ChildInterface;

	void Start () {
	}

	void Flip(tk2dUIItem obj)
	{
		IsoManager.instance.SelectedBuilding.GetComponent<BaseSprite>().Flip(1, true);
		MasterAudio.PlaySound("flip");
	}

	public void OnEnable()
	{
		MasterAudio.PlaySound("click");

		if(IsoManager.instance.SelectedBuilding != null)
			LabelName.text = LocalizationManager.GetTranslation(IsoManager.instance.SelectedBuilding.MyName);
	}

	void Confirm(tk2dUIItem obj)
	{
		IsoManager.instance.SelectedBuilding.Buy();
	}

	void Cancel(tk2dUIItem obj)
	{
		IsoManager.instance.SelectedBuilding.BuyCancel();
		MasterAudio.PlaySound("cancel");
	}

	private void Update()

	{
		// This runs before the selection check, so the child UI follows MovingConstruction even
		// with nothing selected.
		ChildInterface.SetActive(!IsoManager.instance.MovingConstruction);
		
		if (IsoManager.instance.SelectedBuilding != null)
		{
			string nomemoeda = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency;

			// "micro_coin_price" selects coins; every other currency is checked against gems.
			if (nomemoeda == "micro_coin_price")
			{
				Main.main.player.SetPriceLabel(BuyPriceLabel, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue, 0);
				btConfirm.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Coin >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
			}
			else
			{
				Main.main.player.SetPriceLabel(BuyPriceLabel, 0, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue);
				btConfirm.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Gem >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
			}

			BuyCurrency.SetSprite(IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency);

			this.transform.position = new UnityEngine.Vector3(IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.x, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.y - 100, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.z);
			// A blocked spot hides Confirm entirely instead of only greying it.
			btConfirm.gameObject.SetActive(!IsoManager.instance.SelectedBuilding.IsBlocked());
		}
	}
}
