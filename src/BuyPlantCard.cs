/*
 * Runs one shop card for a plant, paving or decoration. Configure fills the card's object data
 * from a price, currency, category and unlock level. SetCardInfo turns that data into localized
 * text, sprites and a category tint. Every frame, Update redraws the locked or unlocked look and
 * recomputes the unlock flag from the player's XP level. BuyItem either starts placement or plays
 * a not-enough-money animation. Because the class runs in edit mode, Update also keeps the card's
 * name and sprites in step with its prefab while a scene is being edited.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class BuyPlantCard : BuyCard
{
	public BuyPlantCardInterface Interface;
	public Color32 CardColor;
	/// <summary>
	/// Configure sets this to the card whose id is "pathway", so it holds the last such card
	/// configured.
	/// </summary>
	public static BuyPlantCard BuyPavingCard;

	public string pavingID;

	/// <summary>
	/// Non-null only for "pavings" cards; BuyItem uses it to choose path building over
	/// single-object placement.
	/// </summary>
	public CObjectInfo pavingObject;

	public override void Start()
	{
		// Application.isEditor is also true in play mode inside the editor, so base.Start runs
		// only in built players.
		if(Application.isEditor) return;
		base.Start();
	}

	public override void Update()
	{
		if (!Application.isPlaying)
		{
			if (prefabObject)
			{
				this.name = prefabObject.MyName;

				// In edit mode a non-empty custom sprite takes precedence over the object name.
				BaseInterface.spriteItem.SetSprite(prefabObject.MyCustomSprite == string.Empty ? prefabObject.MyName : prefabObject.MyCustomSprite);
				BaseInterface.spriteItemBackCard.SetSprite(prefabObject.MyCustomSprite == string.Empty ? prefabObject.MyName : prefabObject.MyCustomSprite);
			}

			return;
		}

		base.Update();

		// Reads the unlock flag set on an earlier frame or by Configure; the recomputation at the
		// end of this method only shows on the next frame.
		if (!prefabObject.Data.UnlockInfo.Unlocked)
		{
			BaseInterface.labelPrice.gameObject.SetActive(false);
			BaseInterface.labelXPFront.transform.parent.gameObject.SetActive(false);

			// Disabling the UI item and the hover item makes a locked card unclickable, and the
			// grey colours mark it as locked.
			gameObject.GetComponent<tk2dUIItem>().enabled = false;
			gameObject.GetComponent<tk2dUIHoverItem>().enabled = false;

			if(gameObject.GetComponent<tk2dUIHoverItem>().outStateGO != null)
				gameObject.GetComponent<tk2dUIHoverItem>().outStateGO.gameObject.SetActive(false);

			BaseInterface.spriteItem.color = new Color32(100,100,100,100);
			Interface.labelTitle.color = new Color32(100, 100, 100, 100);

			Interface.BackCardSprite.color = Color.white;
			Interface.FrontCardSprite.color = Color.white;

			Interface.Unlock_Level.gameObject.SetActive(true);
		}
		else
		{
			BaseInterface.labelPrice.gameObject.SetActive(true);
			BaseInterface.labelXPFront.transform.parent.gameObject.SetActive(true);

			gameObject.GetComponent<tk2dUIItem>().enabled = true;
			gameObject.GetComponent<tk2dUIHoverItem>().enabled = true;

			BaseInterface.spriteItem.color = Color.white;

			Interface.labelTitle.color = Color.white;

			Interface.BackCardSprite.color = CardColor;
			Interface.FrontCardSprite.color = CardColor;

			Interface.Unlock_Level.gameObject.SetActive(false);
		}
		
		// Unlocked is rewritten every frame, so it turns false again if XPLevel is below the
		// unlock level.
		prefabObject.Data.UnlockInfo.Unlocked = Main.main.player.XPLevel >= prefabObject.Data.UnlockInfo.XPLevelToUnlock;

		// These tutorial flags are only ever set to true here, never cleared.
		if(prefabObject.Data.Category == "misc" || prefabObject.Data.Category == "pond")
		{
			if(prefabObject.Data.UnlockInfo.Unlocked)
				GardenTutorial.instance.ManMadeUnlocked = true;
		}

		if(prefabObject.Data.Category == "halloween" && prefabObject.Data.UnlockInfo.Unlocked)
		{
			GardenTutorial.instance.HalloweenUnlocked = true;
		}
	}

	public override void BuyItem(tk2dUIItem obj = null)
	{
		GardenTutorial.instance.CloseAllArrows(true);

		// A null obj lets code call BuyItem directly and skip the money check.
		if (TemDinheiroSuficiente() || obj == null)
		{
			if(pavingObject != null)
			{
				IsoManager.instance.prepareToBuildPathWay(this);
				GameUtils.HideAllDialogs();
			}
			else
			{
				IsoManager.instance.prepareToBuildAndWaitPosition(prefabObject.MyPrefabName, false);
				GameUtils.HideAllDialogs();
			}

			CloseInfo();
		}
		else
		{
			// The IsTweening guard keeps a second tap from restarting the sequence while it plays.
			// The price flattens over 0–0.3 s, the warning grows in over 0.3–0.6 s and flattens
			// over 2.0–2.3 s, and the price returns over 2.3–2.6 s.
			if (!DOTween.IsTweening(BaseInterface.labelNotEnough.transform))
			{
				BaseInterface.labelNotEnough.gameObject.SetActive(true);
				BaseInterface.labelNotEnough.transform.localScale = new Vector3(1, 0, 1);
				BaseInterface.labelPriceBackCard.gameObject.transform.localScale = Vector3.one;

				MasterAudio.PlaySound("sfx_menu_out");

				BaseInterface.labelPriceBackCard.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetEase(Ease.OutSine);
				BaseInterface.labelNotEnough.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.3f).SetEase(Ease.OutBounce);
				BaseInterface.labelNotEnough.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetDelay(2).SetEase(Ease.InBack);
				BaseInterface.labelPriceBackCard.transform.DOScale(Vector3.one, 0.3f).SetDelay(2.3f).SetEase(Ease.OutBack);
			}
		}
	}
    
	internal void Configure(string _name, string _pavingID, string _currency, int _price, string _category, int _xptounlock, int _maxqtde, int _timetobuy, int _timetodestroy)
	{
		id = _name;
		pavingID = _pavingID;

		// Pavings and delete cards have no prefab of their own, so a generic sprite object is
		// created and given the card's current sprite name; every other category needs
		// prefabObject to be set already.
		if (_category == "pavings" || _category == "delete")
		{
			prefabObject = ((GameObject)Instantiate(Resources.Load("Prefabs/Garden/prefab_csprite"))).GetComponent<CSprite>();
			prefabObject.name = _category;
			prefabObject.transform.parent = transform.parent;
			prefabObject.MyCustomSprite = BaseInterface.spriteItem.CurrentSprite.name;
		}

		// XP and the removal price derive from the price: 50 coins gives XPonBuy (int)(50*0.2)=10
		// and PriceCoinRemove (int)(50*0.1)=5, while 8 gems gives XPonBuy 4. A currency other than
		// "coin" or "gem" leaves all prices untouched.
		if (_currency == "coin")
		{
			prefabObject.Data.PriceGem = 0;
			prefabObject.Data.PriceCoin = _price;
			prefabObject.Information.XPonBuy = (int)(_price * 0.2f);
			// XPonRemove is based on the RemoveValue the object already has, not on _price.
			prefabObject.Information.XPonRemove = (int)(prefabObject.Information.RemoveValue * 0.2f);
			BaseInterface.labelNotEnough.text = LocalizationManager.GetTranslation("notenoughcoins");

			prefabObject.Information.PriceCoinRemove = (int)(_price * 0.1);
		}
		if (_currency == "gem")
		{
			prefabObject.Data.PriceCoin = 0;
			prefabObject.Data.PriceGem = _price;
			prefabObject.Information.XPonBuy = (int)(_price * 0.5f);
			prefabObject.Information.XPonRemove = (int)(prefabObject.Information.RemoveValue * 0.2f);
			BaseInterface.labelNotEnough.text = LocalizationManager.GetTranslation("notenoughgems");

			prefabObject.Information.PriceCoinRemove = (int)(_price * 0.1);
		}

		prefabObject.Data.Category = _category;
		
		if(_category == "pavings")
		{
			pavingObject = new CObjectInfo();

			// The cards "pathway" and "pond" get fixed sprite names; any other paving uses its id
			// as a single texture.
			if(_name == "pathway")
			{
				pavingObject.SpriteName = "s";
				BuyPavingCard = this;
			}
			else if(_name == "pond")
			{
				pavingObject.SpriteName = "p";
			}
			else
			{
				pavingObject.SpriteName = id;
				pavingObject.SingleTexture = true;
			}
		}

		prefabObject.Data.UnlockInfo.XPLevelToUnlock = _xptounlock;
		// Only level-1 items start unlocked; Update recomputes this from XPLevel afterwards.
		prefabObject.Data.UnlockInfo.Unlocked = _xptounlock == 1;
		prefabObject.Data.MaxQtde = _maxqtde;
		prefabObject.Data.QtdeMaxima = _maxqtde;

		prefabObject.Information.TimeToBuild = 3;
		prefabObject.Information.TimeToRemove = 3f;

		QtdeMaxima = _maxqtde;

		SetCardInfo();
	}

	public void SetCardInfo()
	{		
		Interface.labelTitle.text = LocalizationManager.GetTranslation(id);
		Interface.labelTitle2.text = LocalizationManager.GetTranslation(id);

		Interface.labelName.text = LocalizationManager.GetTranslation(id + "_name");

		// The name label is hidden when its translation equals the title, so the same text is not
		// shown twice.
		Interface.labelName.gameObject.SetActive(Interface.labelName.text != Interface.labelTitle.text);

		Interface.labelInfo.text = LocalizationManager.GetTranslation(id + "_info");

		// An empty info translation logs its key.
		if(Interface.labelInfo.text == string.Empty)
			Debug.Log(id + "_info");

		BaseInterface.spriteItem.SetSprite(prefabObject.MyCustomSprite == string.Empty ? id : prefabObject.MyCustomSprite);
		BaseInterface.spriteItemBackCard.SetSprite(prefabObject.MyCustomSprite == string.Empty ? id : prefabObject.MyCustomSprite);

		// Green stays as the fallback for categories the switch doesn't list, such as "pond" or
		// "delete".
		CardColor = Color.green;
		
		switch (prefabObject.Data.Category)
		{
			case "withoutflower":
				CardColor = new Color32(205, 255, 176, 255);
				break;
			case "withflowers":
				CardColor = new Color32(255, 181, 176, 255);
				break;
			case "groundcovers":
				CardColor = new Color32(176, 213, 255, 255);
				break;
			case "gravels":
				CardColor = new Color32(197, 197, 197, 255);
				break;
			case "pavings":
				CardColor = new Color32(255, 250, 206, 255);
				break;
			case "misc":
				CardColor = new Color32(156, 223, 255, 255);
				break;
			case "halloween":
				CardColor = new Color32(255, 171, 107, 255);
				break;
		}

		// The "unlockon" translation is a format string whose {0} receives the unlock level.
		Interface.Unlock_Level.text = string.Format(LocalizationManager.GetTranslation("unlockon"),prefabObject.Data.UnlockInfo.XPLevelToUnlock);

		// Calling Update applies the locked look and CardColor at once instead of waiting a frame.
		Update();
	}
}
