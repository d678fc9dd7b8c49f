/*
 * Fills the load dialog with one button per .txt file in the persistent levels folder. Each button
 * is named and labelled with the file name, so ButtonSaveLoad.LoadLevel can parse it as the level
 * number, and the current level is highlighted yellow.
 */
using System.IO;
using PathologicalGames;
using TMPro;
using UnityEngine;

public class EditorLoadLevel : MonoBehaviour
{
    public GameObject Buttons;

    private void OnEnable()
    {
        //remove old items
        var children = Buttons.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren includes the Buttons container itself, so its name is checked to
        // keep it. Destroy takes effect at the end of the frame.
        foreach (var t in children)
            if (t.name != "Buttons") Destroy(t.gameObject);

        var path = Application.persistentDataPath + "/levels/";
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        Debug.Log(path);

        var directory = new DirectoryInfo(path);
        var files = directory.GetFiles("*.txt");

        var x = -200;
        var y = 235;

        // Buttons move 38 units right and wrap past x 200, which gives 11 per row (x -200 to 180)
        // with rows 30 apart. The order comes from GetFiles, which does not sort.
        foreach (var file in files)
        {
            var button = (GameObject)Instantiate(Resources.Load("Prefabs/prefab_LoadLevelButton"));
            button.transform.parent = Buttons.transform;
            button.transform.localPosition = new Vector3(x, y, 0);
            var levelName = Path.GetFileNameWithoutExtension(file.Name);

            button.GetComponent<tk2dSlicedSprite>().SetSprite("base_blue");
            if (Board.board.Info.Level.ToString() == levelName)
                button.GetComponent<tk2dSlicedSprite>().SetSprite("base_yellow");

            button.name = levelName;
            button.GetComponentInChildren<TextMeshPro>().text = levelName;
            x += 38;

            if (x > 200)
            {
                x = -200;
                y -= 30;
            }

            Debug.Log(file.FullName);
        }
    }
}
