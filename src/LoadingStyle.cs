/*
 * How Loading moves to another scene: ScreenLoading shows the loading overlay and its bar while
 * the next scene loads.
 */
public enum LoadingStyle
{
    ScreenLoading
}
