/*
 * The speech text of the tutorial dialogs, on a TextMeshPro. Setting text types it out, one
 * character after another, by a tween whose target is the SpeakDialog, so DOTween.IsTweening on it
 * tells whether the text is still appearing; Close takes the characters away the same way.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class SpeakDialog : MonoBehaviour
{
    public float CharactersPerSecond = 60f;

    public string text
    {
        get { return GetComponent<TextMeshPro>().text; }
        set
        {
            TextMeshPro label = GetComponent<TextMeshPro>();
            label.text = value;
            label.maxVisibleCharacters = 0;
            TypeTo(value.Length, value.Length / CharactersPerSecond);
        }
    }

    public void Close()
    {
        TypeTo(0, 0.3f);
    }

    private void TypeTo(int characters, float duration)
    {
        TextMeshPro label = GetComponent<TextMeshPro>();
        DOTween.Kill(this);
        DOTween.To(() => label.maxVisibleCharacters, x => label.maxVisibleCharacters = x, characters, duration).SetTarget(this);
    }
}
