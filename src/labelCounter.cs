/*
 * Shows a number on a TextMeshPro label. The first value is shown at once, and later changes are
 * tweened from the old value to the new one over one second.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class labelCounter : MonoBehaviour
{
  private bool Started;
  public string StringFormat;
  private float _oldvalue;
  private float _value;
  public TextMeshPro label;

  public float Value
  {
    set
    {
      // _oldvalue holds whatever is on screen now, even a value part-way through a tween, so a new
      // target tweens on from there.
      _oldvalue = _value;
      _value = value;
      if (!Started)
      {
        Started = true;
        updatelabel(_value);
      }
      else
      {
        // A tween still running is stopped, so only the newest one writes the label.
        DOTween.Kill(this);
        // The same value set twice starts no tween.
        if (_oldvalue == _value)
          return;
        DOTween.To(() => _oldvalue, x =>
        {
          _value = x;
          updatelabel(x);
        }, _value, 1f).SetEase(Ease.InOutSine).SetTarget(this);
      }
    }
  }

  private void updatelabel(float value)
  {
    // With a format set, the value goes through string.Format; otherwise it is rounded up, so 2.1
    // shows "3".
    if (StringFormat != string.Empty)
      label.text = string.Format(StringFormat, value);
    else
      label.text = Mathf.CeilToInt(value).ToString();
  }

  private void Start()
  {
  }

  private void Update()
  {
  }
}
