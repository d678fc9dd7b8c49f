/*
 * What else Main's object carries in the first scene (the rate prompt and its dialog).
 */
using UnityEngine;

public static class MainExtras {
    public static void Build(GameObject main) {
    }
}
