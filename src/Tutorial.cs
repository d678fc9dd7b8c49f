/*
 * Shows a tutorial speech dialog voiced by one of two characters. Show sets the text and portrait
 * and starts ShowDialog, which blocks UI input for the delay and then opens the dialog. Close
 * plays the text's closing and shuts the dialog half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class Tutorial : MonoBehaviour
{
	public SpeakDialog labelTutorialText;
	public GameObject Jack;
	public GameObject Princess;
	// Use this for initialization

	void Start()
	{
	}

	void Close(tk2dUIItem obj)
	{
		if (Main.main.BlockedUITickCount > 0)
			return;

		if (DOTween.IsTweening(labelTutorialText))
			return;

		labelTutorialText.Close();

		// Invoke finds CloseNow by name, so renaming that method breaks the delayed close.
		Invoke("CloseNow", 0.5f);

		// Blocking the UI for the same 0.5 s stops a second tap from entering Close again before
		// CloseNow runs.
		Main.main.BlockedUITickCount = 0.5f;
	}

	public void CloseNow()
	{
		GameUtils.CloseDialog(this.gameObject, 0f);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Show(string _Text, TutorialPerson _person, float _delay = 0f)
	{
		labelTutorialText.text = _Text;

		Jack.gameObject.SetActive(false);
		Princess.gameObject.SetActive(false);

		switch (_person)
		{
			case TutorialPerson.Jack:
				Jack.gameObject.SetActive(true);
				break;
			case TutorialPerson.Princess:
				Princess.gameObject.SetActive(true);
				break;
		}

		// The coroutine runs on Main.main rather than on this object, so it can start while this
		// dialog's GameObject is still inactive.
		Main.main.StartCoroutine(ShowDialog(_delay));
	}

	public IEnumerator ShowDialog(float _delay)
	{
		Main.main.SetBlockedUITickCount(_delay);
		yield return new WaitForSeconds(_delay);

		GameUtils.ShowDialog(this.gameObject,0f,1f,false);
	}
}
