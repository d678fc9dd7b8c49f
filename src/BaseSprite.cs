/*
 * Splits a placeable object's data by lifetime into three serializable classes. JsonIgnore keeps
 * the progress and duration fields out of JSON, so only the flip state, completion flag, start and
 * finish times and status are written.
 */
using rStore;
using System;
using UnityEngine;

[System.Serializable]
public class BaseSpriteSave
{
	//This is the information that will be saved to system


	public int Flipped = 1;
	public bool BuldingCompleted = false;
	/// <summary>
	/// Left out of JSON, so after loading these hold their defaults, and only TimeStarted and
	/// TimeWillComplete carry the timing.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public double ProgressBuilt = 0.0;
	[Newtonsoft.Json.JsonIgnore]
	public double SecondsToComplete = 0.0;
	public DateTime TimeStarted;
	public DateTime TimeWillComplete;
	[Newtonsoft.Json.JsonIgnore]
	public TimeSpan TimeToComplete;
	public SpriteStatus _status = SpriteStatus.None;
}

[System.Serializable]
public class BaseSpriteRuntinme
{
	//This is the information that will be changed during run time, not to be saved.

	public tk2dSprite myTK2DFrontSprite;
	public tk2dSprite myTK2DCharSprite;
	public bool _moving = false;
	public PulseSpriteColor PulseSprite;
	public bool Blocked = false;
	public CTileSnap GridPosition;
	public CTile GridPositionBeforeMoving;
	public bool CanUnSelect = true;
	public BaseGrid GridObjects;
}

[System.Serializable]
public class BaseSpriteInfo
{
	//This is the information that won't change during run time, and will not be saved either

	public bool Selectable = true;
	public bool CanMove = true;
	public bool CanFlip = true;
	public int PriceCoinRemove = 100;
	/// <summary>
	/// Exposes the coin removal price as a float, so the default 100 reads as 100f.
	/// </summary>
	public float RemoveValue
	{
		get { return PriceCoinRemove; }
	}
	public string FlipSpriteX = string.Empty;
	public bool CanBuyAnother = true;
	public int TimeToBuild = 10;
	public float TimeToRemove = 10;
	public int XPonBuy = 100;
	public int XPonRemove = 10;
	public string SFXSelected = string.Empty;
	public GameObject Char1a;
	public GameObject Char1b;
	public GameObject Char2a;
	public GameObject Char2b;
	public bool CanFlipChangeSprite;
	public string FlipSprite1;
	public string FlipSprite2;
	public bool BaseAlwaysVisible=false;
	public tk2dSprite FrontLayerSprite;

}
