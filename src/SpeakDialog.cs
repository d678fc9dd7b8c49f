/*
 * The speech text of the tutorial dialogs, shown by a tween whose target is the SpeakDialog, so
 * DOTween.IsTweening on it tells whether the text is still appearing. It comes with the garden
 * issue (5).
 */
using System;
using UnityEngine;

public class SpeakDialog : MonoBehaviour {
    public string text {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public void Close() {
        throw new NotImplementedException();
    }
}
