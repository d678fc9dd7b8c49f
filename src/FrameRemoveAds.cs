/*
 * Slides a banner up 200 units from a fixed start position when shown, slides it back down and
 * deactivates it when closed, and opens the remove-ads dialog on request.
 */
using UnityEngine;
using DG.Tweening;

public class frameRemoveAds : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

        public void Close()
        {
            transform.DOLocalMoveY(-200,2f).SetRelative().SetEase(Ease.InSine).OnComplete(()=> 
            {
                gameObject.SetActive(false);
            });
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
            // Resetting the position before the relative move makes every Show end at the same
            // place.
            transform.localPosition = new Vector3(0,-169,-1);
            transform.DOLocalMoveY(200,2f).SetRelative().SetEase(Ease.OutSine);
        }

        public void RemoveAds()
        {
            Dialogs.ShowDialog(Main.main.formRemoveAds,0f,ShowDialogEffect.Fade,null);
        }
}
