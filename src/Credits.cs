/*
 * Scrolls the credits from MinY to MaxY over CreditsTime seconds and shows a localized version
 * label. It returns to the last loaded level on a tap, or 2 s after the scroll ends.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System;
using I2.Loc;
using Soomla;
using SampleClassLibrary;
using UnityEngine.SceneManagement;
using SampleClassLibrary.Localization;
using DG.Tweening;

public class Credits : MonoBehaviour 
{
	public int MinY;
	public int MaxY;
	public int CreditsTime;

	private float TickCount;

	public GameObject Scroll;

	public float Pause;

	public TMPro.TextMeshPro LabelVersion;

	// Use this for initialization
	void Start () 
	{
		LabelVersion.text = string.Format(LocalizationManager.GetTranslation ("version"), MainBase.Version);
	}
	
	// Update is called once per frame
	void Update () 
	{
		TickCount += Time.deltaTime;

		// Lerp clamps, so the scroll stays at MaxY once time runs out; with 40 s, at 10 s it is a
		// quarter of the way.
		Scroll.transform.position = Vector3.Lerp (new Vector3 (0f, MinY, 0f), new Vector3 (0f, MaxY, 0f), TickCount / CreditsTime); 

		// Checking LoadingNow keeps a load that has already started from being started again.
		if (Input.GetMouseButtonUp (0) && !Loading.instance.LoadingNow)
		{
			Loading.instance.LoadLevel (Loading.LasttLevelLoaded, LoadingStyle.ScreenLoading);
		}

		if (TickCount > CreditsTime && !Loading.instance.LoadingNow)
		{
			// Pause keeps counting only after the scroll ends, giving a 2 s hold at MaxY.
			Pause += Time.deltaTime;

			if (Pause > 2f)
			{
				Loading.instance.LoadLevel (Loading.LasttLevelLoaded, LoadingStyle.ScreenLoading);
			}
		}
	}
}
