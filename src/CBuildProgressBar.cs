/*
 * Shows a build or removal countdown: UpdatePosition takes the bar fill and the seconds left, then
 * writes the largest non-zero time units or a localized "completed" once none remain.
 */
using UnityEngine;
using I2.Loc;
using TMPro;
using System;

public class CBuildProgressBar : MonoBehaviour {

	public tk2dUIProgressBar myTK2DProgressBar;
	public TextMeshPro labelName;
	public TextMeshPro labelTime;
	public tk2dClippedSprite spriteBar;

	public BaseSprite BaseSprite;

	private void Start()
	{
		// Requires the parent to carry a BaseSprite, whose name is used as the localization key.
		labelName.text = LocalizationManager.GetTranslation(this.transform.parent.GetComponent<BaseSprite>().MyName);
	}

	internal void UpdatePosition(float position, double timeLeft)
	{
		myTK2DProgressBar.Value = position;

		TimeSpan remaining = TimeSpan.FromSeconds(timeLeft);
		int hours = (int)remaining.TotalHours;

		// Whole hours (days counted in them), minutes and seconds are tested: 3725 s shows
		// "01h:02m:05 s", a day shows "24h:00m:00 s", and anything under one second, or negative,
		// shows "completed".
		if (hours > 0 || remaining.Minutes > 0 || remaining.Seconds > 0)
		{
			if (hours > 0)
				labelTime.text = string.Format("{0:D2}h:{1:D2}m:{2:D2} s", hours, remaining.Minutes, remaining.Seconds);
			else if (remaining.Minutes > 0)
				labelTime.text = string.Format("{0:D2}m:{1:D2} s", remaining.Minutes, remaining.Seconds);
			else
				labelTime.text = string.Format("{0:D2} s", remaining.Seconds);
		}
		else
		{
			labelTime.text = LocalizationManager.GetTranslation("completed");
		}
	}

	public void Remove()
	{
		spriteBar.SetSprite("build_remove_bar");
	}
}
