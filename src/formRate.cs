/*
 * The rating dialog that RateControl opens. It slides two characters in and out and pulses the
 * Rate button while active. Its three buttons decide whether RateControl keeps counting toward
 * another prompt.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UtilsClean;

public class formRate : MonoBehaviour
{
	public Button btRateNow;
	public TextMeshProUGUI labelRate;

    public RectTransform Char1;
    public RectTransform Char2;

    private void Awake()
	{
        // Starts both characters 700 units lower so that Show can slide them up by the same
        // relative amount.
        this.Char1.anchoredPosition = new Vector2(this.Char1.anchoredPosition.x, this.Char1.anchoredPosition.y - 700);
        this.Char2.anchoredPosition = new Vector2(this.Char2.anchoredPosition.x, this.Char2.anchoredPosition.y - 700);
    }

	public void OnEnable()
	{
        this.labelRate.text = string.Format(LocalizationManager.GetTranslation("rategametext"), "<color=white>" + Application.productName + "</color>");
        // The button grows by 0.15 of its scale and back, forever, until OnDisable.
        this.btRateNow.transform.DOScale(Vector3.one * 0.15f, 1).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }

	public void OnDisable()
	{
		// Rewinds first so the pulse leaves the button at its original scale.
		btRateNow.transform.DORewind();
		btRateNow.transform.DOKill( true );
	}

	public void RateNow()
	{
		MasterAudio.PlaySound("sfx-click");
		RateControl.instance.DontAsk = true;
		// Records the rated version before RateNow, which sets DontAsk and saves again.
		RateControl.instance.LastVersionRated = MainBase.Version;
		RateControl.instance.Save();
		RateControl.RateNow();
		Close();
	}

	/// <summary>
	/// Only closes. Counters keep running, so the prompt returns at the next threshold.
	/// </summary>
	public void RemindLater()
	{
		MasterAudio.PlaySound("sfx-click");
		Close();
	}

	public void NoThanks()
	{
		MasterAudio.PlaySound("sfx-click");
		RateControl.instance.DontAsk = true;
		RateControl.instance.Save();
		Close();
	}

	public void Show()
	{
		// Places the dialog second to last among its siblings, so the last sibling still draws on
		// top.
		gameObject.transform.SetSiblingIndex(gameObject.transform.parent.childCount - 2);
		gameObject.SetActive( true );
		this.GetComponent<CanvasGroup>().alpha = 0;
		this.GetComponent<CanvasGroup>().DOFade(1, 0.5f );
		this.Char1.DOAnchorPosY(700, 0.5f , false ).SetRelative().SetEase(Ease.OutSine).SetDelay( 0.5f );
		this.Char2.DOAnchorPosY(700, 0.5f , false ).SetRelative().SetEase(Ease.OutSine).SetDelay( 0.5f );
	}

	private void Close()
	{
		this.Char1.DOAnchorPosY(-700, 0.5f , false ).SetRelative().SetEase(Ease.OutSine);
		this.Char2.DOAnchorPosY(-700, 0.5f , false ).SetRelative().SetEase(Ease.OutSine);
		// Deactivation waits for the 0.5 s slide to finish.
		this.GetComponent<CanvasGroup>().DOFade(0, 0.2f ).OnComplete(() => { gameObject.SetActive(false); }).SetDelay(0.5f);
	}
}
