/*
 * Runs a dialog that offers a one-time ad-removal purchase. While enabled, it pulses the buy
 * button and subscribes to the purchase manager's success and failure callbacks; it unsubscribes
 * on disable. Buying or restoring hides the offer panel behind an animated "please wait" panel. A
 * failure shows a message and later brings the offer back through StopPleaseWait, while success
 * marks the game unlocked and closes the dialog. The dots animation is a coroutine started and
 * stopped by its string name, so those strings must match the method name.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Purchasing;

using DG.Tweening;

using I2.Loc;

using TMPro;

using UnityEngine.UI;

public class formRemoveAds : MonoBehaviour
{
    public Button btRemoveAds;
    public TextMeshProUGUI labelPleaseWait;
    public TextMeshProUGUI labelEnjoy;
    public Button btAlreadyBought;
    public CanvasGroup RemoveAdsCanvasGroup;
    public CanvasGroup PleaseWaitCanvasGroup;

    private bool AnimatingPleaseWait;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnEnable()
    {

        // The relative scale tween adds 0.15 on each axis and yoyos forever. OnDisable rewinds
        // before killing, so the button returns to its starting scale instead of freezing
        // mid-pulse.
        btRemoveAds.transform.DOScale(Vector3.one*0.15f,1f).SetRelative().SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
        MyIAPManager.instance.OnPurchaseSucceededEvent += OnPurchaseSucceededEvent;
        MyIAPManager.instance.OnPurchaseFailedEvent += OnPurchaseFailedEvent;

        // The restore button appears only for the three Apple-store publishers, which matches the
        // IAppleExtensions call in AlreadyBought.
        btAlreadyBought.gameObject.SetActive(Main.main.Config.Publisher == Publisher.iOSFree || Main.main.Config.Publisher ==  Publisher.iOSFull || Main.main.Config.Publisher == Publisher.MacAppStore);

        // The translated term is used as a format string, and its {0} receives the product name.
        labelEnjoy.text = string.Format(LocalizationManager.GetTermTranslation("areyouenjoying"),Application.productName);
    }

    public void OnDisable()
    {
        btRemoveAds.transform.DORewind();
        btRemoveAds.transform.DOKill();
        MyIAPManager.instance.OnPurchaseSucceededEvent -= OnPurchaseSucceededEvent;
        MyIAPManager.instance.OnPurchaseFailedEvent -= OnPurchaseFailedEvent;
    }

    public void Buy()
    {
        ShowPleaseWait();
        // The id must match the product registered in MyIAPManager. The controller is set only
        // after store initialization succeeds, and the result arrives later through the subscribed
        // events.
        MyIAPManager.instance.controller.InitiatePurchase("qg3_removeads");
    }

    public void MaybeLater()
    {
        // Declining sets both remove-ads counters to 5 before closing the dialog and showing an
        // ad.
        Garden.NeedShowAd = 3;
        Main.main.SaveData.ShowRemoveAdsCountToShow = 5;
        Main.main.SaveData.ShowRemoveAdsCount = Main.main.SaveData.ShowRemoveAdsCountToShow;
        Dialogs.CloseDialog(gameObject);
        HeyzapAdsControl.ShowInventivizedAds();
    }

    public void AlreadyBought()
    {
        ShowPleaseWait();

        // Only a false result is handled here. Restored products are delivered by Unity IAP
        // through ProcessPurchase, which fires the success event.
        MyIAPManager.instance.extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            
            if (result == false)
            {
                OnPurchaseFailedRestoredEvent();
            }
        });
    }

    private void OnPurchaseFailedRestoredEvent()
    {
        labelPleaseWait.text = LocalizationManager.GetTranslation("nopurchase");
        StopCoroutine("UpdatePleaseWaitLabel");
        AnimatingPleaseWait = false;
        // The failure text stays readable for 3 seconds before the panels swap back.
        Invoke("StopPleaseWait",3f);
    }

    public void ShowPleaseWait()
    {
        PleaseWaitCanvasGroup.DOKill();
        RemoveAdsCanvasGroup.DOKill();

        // The offer fades out over 0.5 s, and the wait panel fades in over 0.5 s after a 0.5 s
        // delay, so the two panels change one after the other.
        RemoveAdsCanvasGroup.DOFade(0,0.5f).OnComplete(() =>
        {
            RemoveAdsCanvasGroup.gameObject.SetActive(false);
        });

        PleaseWaitCanvasGroup.alpha = 0;
        PleaseWaitCanvasGroup.gameObject.SetActive(true);
        PleaseWaitCanvasGroup.DOFade(1,0.5f).SetDelay(0.5f);

        StartCoroutine("UpdatePleaseWaitLabel");
    }

    public void StopPleaseWait()
    {
        PleaseWaitCanvasGroup.DOKill();
        RemoveAdsCanvasGroup.DOKill();

        labelPleaseWait.maxVisibleCharacters = -1;
        StopCoroutine("UpdatePleaseWaitLabel");
        AnimatingPleaseWait = false;

        // The wait panel holds for 3 s and then fades over 1 s. The offer fades in after a 4 s
        // delay, so it appears as the wait panel finishes.
        PleaseWaitCanvasGroup.alpha = 1;
        PleaseWaitCanvasGroup.DOFade(0, 1f).OnComplete(() =>
        {
            PleaseWaitCanvasGroup.gameObject.SetActive(false);
        }).SetDelay(3f);

        RemoveAdsCanvasGroup.alpha = 0;
        RemoveAdsCanvasGroup.gameObject.SetActive(true);
        RemoveAdsCanvasGroup.DOFade(1,0.5f).SetDelay(4f);

    }
        

    void OnPurchaseFailedEvent(Product i, PurchaseFailureReason p)
    {
        Debug.Log("Purchase failed: " + i.transactionID +  " -" + p.ToString());
        ShowPurchaseFailedMessage();
    }

    void ShowPurchaseFailedMessage()
    {
        // Stopping first halts the dot clipping so the whole message shows. The Invoke 3 s later
        // restarts these tweens, so the offer returns about 7 s after the failure.
        StopPleaseWait();
        labelPleaseWait.text = LocalizationManager.GetTranslation("purchasefailed");
        Invoke("StopPleaseWait",3f);
    }

    void OnPurchaseSucceededEvent(PurchaseEventArgs args)
    {
        StopPleaseWait();
        Debug.Log("Purchase OK: " + args.purchasedProduct.transactionID);
        // ProcessPurchase has already set and saved this flag before raising the event.
        Main.main.SaveData.UnlockedGame = true;
        Dialogs.CloseDialog(this.gameObject);
    }

    /// <summary>
    /// Appends three dots and reveals them one at a time, changing every 0.1 s. For a 10-character
    /// translation the text has 13 characters, and the visible count cycles 10, 11, 12, 13 until
    /// the coroutine is stopped by name.
    /// </summary>
    public IEnumerator UpdatePleaseWaitLabel()
    {
        var labeltext = LocalizationManager.GetTranslation("pleasewait") + "...";
        labelPleaseWait.text = labeltext;
        AnimatingPleaseWait = true;
        while (AnimatingPleaseWait)
        {
            labelPleaseWait.maxVisibleCharacters = labelPleaseWait.text.Length - 3;
            yield return new WaitForSeconds(0.1f);
            labelPleaseWait.maxVisibleCharacters = labelPleaseWait.text.Length - 2;
            yield return new WaitForSeconds(0.1f);
            labelPleaseWait.maxVisibleCharacters = labelPleaseWait.text.Length - 1;
            yield return new WaitForSeconds(0.1f);
            labelPleaseWait.maxVisibleCharacters = labelPleaseWait.text.Length;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
