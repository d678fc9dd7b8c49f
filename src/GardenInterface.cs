/*
 * A garden panel or button group that slides in and out. interfaceVisible is the panel shown now,
 * and UpdateInterfaces runs every garden frame. Showing and hiding come with the garden issue (5).
 */
using System;
using UnityEngine;

public class GardenInterface : MonoBehaviour {
    public static GardenInterface interfaceVisible;

    public void Show() {
        throw new NotImplementedException();
    }

    public void Hide(float delay = 0.5f) {
        throw new NotImplementedException();
    }

    public static void UpdateInterfaces() {
        throw new NotImplementedException();
    }
}
