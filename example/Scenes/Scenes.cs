/*
 * Registers every scene and prefab the host can build. Each scene's builder lives in its own file.
 */
public static class Scenes
{
    public static void RegisterAll()
    {
        StartScenes.Register();
        MainMenuScene.Register();
        GardenScene.Register();
        CreditsScene.Register(); CrossPromotionScene.Register();
        LevelScene.Register();
        GardenShop.Register();
        EditorScene.Register();
    }
}
