/*
 * Exposes the latest instance statically. FlyBat swaps the still bat for the animated one and does
 * nothing once the still bat is hidden.
 */
using UnityEngine;

public class MainMenuBackground : MonoBehaviour
{

    public GameObject Bat;
    public GameObject BatAnim;

    public static MainMenuBackground instance;

    void Awake() {
        instance = this;
    }

    void Start() {

    }

    void Update() {

    }

    public void FlyBat() {
        if (Bat.gameObject.activeSelf) {
            Bat.gameObject.SetActive(false);
            BatAnim.gameObject.SetActive(true);
        }
    }
}
