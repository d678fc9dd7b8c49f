/*
 * Main menu hook that opens the shared options dialog when the options button is released.
 */
using UnityEngine;

public class formMenu : MonoBehaviour {

    public tk2dUIItem btOptions;

    public formMenu() {
    }

    private void Start() {
        this.btOptions.OnReleaseUIItem += new System.Action<tk2dUIItem>(Options);
    }

    private void Options(tk2dUIItem obj) {
        GameUtils.ShowDialog(Main.main.formOptions, 0, 1,true);
    }

    void Update() {
        
    }
}
