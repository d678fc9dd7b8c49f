/*
 * Error dialog reached through the static instance, which is set in Awake. Show puts the text in
 * the message label and opens the dialog.
 */
using UnityEngine;

public class formError : MonoBehaviour
{
    public static formError instance;
    public TMPro.TextMeshPro message;

    // Use this for initialization
    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Show(string text)
    {
        message.text = text;
        GameUtils.ShowDialog(gameObject, 0, 1, false);
    }
}
