/*
 * On Awake, clears the LoadingNow flag on Loading and has it load the scene named by LevelToLoad
 * in screen-loading style.
 */
using UnityEngine;

public class LoadingScreenEmpty : MonoBehaviour
{
    public static string LevelToLoad = string.Empty;

    void Awake()
    {
        Loading.instance.LoadingNow = false;
        Loading.instance.LoadLevel(LevelToLoad, LoadingStyle.ScreenLoading);
    }
}
