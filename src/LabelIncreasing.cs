/*
 * Counts a TextMeshPro number smoothly from the shown value to a new one over about half a second.
 */
using UnityEngine;

public class LabelIncreasing : MonoBehaviour
{
    public float OldValue;
    public float Value;
    /// <summary>
    /// -1 marks that no value has been shown yet.
    /// </summary>
    public float Current = -1;
    public TMPro.TextMeshPro label;

	// Use this for initialization
	void Start () 
    {
	
	}

    public float Lerp = -1;

	// Update is called once per frame
	void Update () 
    {
        if(Lerp >= 0 && Lerp < 1)
        {
            Lerp += Time.deltaTime * 2;
            // Lerp grows by 2 per second, so from 100 to 200 the label reads 150 at about 0.25 s.
            // SmoothStep clamps, so the last step lands on Value.
            Current = Mathf.SmoothStep(OldValue, Value, Lerp);
            label.text = ((int)Current).ToString();
        }
	}

    public void SetValue(float _value)
    {
        // The first call shows the value at once, and the animation that follows runs from that
        // value to itself.
        if(Current == -1)
        {
            Current = _value;
            label.text = ((int)Current).ToString();
        }
        if(_value != Value)
        {
            Value = _value;
            OldValue = Current;
            Lerp = 0;
        }
    }
}
