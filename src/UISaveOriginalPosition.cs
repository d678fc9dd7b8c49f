/*
 * Stores the object's world position in Awake so BackToOriginalPosition can restore it. It also
 * gives dialogs keyboard shortcuts: when this object is the top entry in GameUtils.ModalDialogs,
 * Return clicks ReturnButton and Escape clicks CancelButton, if assigned and enabled.
 */
using UnityEngine;

    public class UISaveOriginalPosition : MonoBehaviour
    {

        public Vector3 OriginalPosition;
        public Vector3 MobileOriginalPosition;

        public bool UseMobile;
        public tk2dUIHoverDisabledItem ReturnButton;
        public tk2dUIHoverDisabledItem CancelButton;
    	// Use this for initialization
	void Awake ()
	    {
            OriginalPosition = gameObject.transform.position;
	    }
	
	    // Update is called once per frame
	    void Update ()
	    {

            if (GameUtils.ModalDialogs.Count > 0)
            {
                // Only the last entry, the most recently added modal, responds, so stacked dialogs
                // do not all react to one key press.
                if (GameUtils.ModalDialogs[GameUtils.ModalDialogs.Count-1] == gameObject)
                {
                    if (Input.GetKeyDown(KeyCode.Return))
                    {
                        if (ReturnButton != null && ReturnButton.Enabled)
                        {
                            
                                ReturnButton.uiItem.SimulateClick();
                        }
                    }

                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        if (CancelButton != null && CancelButton.Enabled)
                        {
                                CancelButton.uiItem.SimulateClick();
                            
                        }
                    }
                }
            }
        }

        public void BackToOriginalPosition()
        {
            gameObject.transform.position =  OriginalPosition;
            
        }
    }
