/*
 * Dialog component with empty lifecycle methods; Close passes its own GameObject to
 * GameUtils.CloseDialog.
 */
using UnityEngine;

public class Gardens : MonoBehaviour
{
    public Gardens()
    {
    }

    protected void Start()
    {
    }

    public void OnEnabled()
    {
    }

    public void Update()
    {
    }

    public void Close()
    {
        GameUtils.CloseDialog(this.gameObject);
    }
}
