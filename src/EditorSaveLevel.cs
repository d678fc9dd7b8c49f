/*
 * Fills the save dialog with 150 numbered slot buttons laid out like the load dialog. It creates
 * the levels folder first, so that a later Save can write into it.
 */
using System.IO;
using PathologicalGames;
using TMPro;
using UnityEngine;

public class EditorSaveLevel : MonoBehaviour
{
    public GameObject Buttons;

    private void OnEnable()
    {
        //remove old items
        var children = Buttons.GetComponentsInChildren<Transform>();
        foreach (var t in children)
            if (t.name != "Buttons") Destroy(t.gameObject);

        var path = Application.persistentDataPath + "/levels/";
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        var x = -200;
        var y = 235;
        // At 11 per row, the 150 slots fill 14 rows, and the last row holds 7.
        for (var i = 1; i <= 150; i++)
        {
            var button = (GameObject)Instantiate(Resources.Load("Prefabs/prefab_SaveLevelButton"));
            button.transform.parent = Buttons.transform;
            button.transform.localPosition = new Vector3(x, y, 0);
            // A slot turns blue when its file exists, and the current level turns yellow,
            // overriding blue. Other slots keep the prefab's sprite.
            if (File.Exists(path + i + ".txt"))
                button.GetComponent<tk2dSlicedSprite>().SetSprite("base_blue");

            if (Board.board.Info.Level == i)
                button.GetComponent<tk2dSlicedSprite>().SetSprite("base_yellow");

            button.name = i.ToString();
            button.GetComponentInChildren<TextMeshPro>().text = i.ToString();
            x += 38;

            if (x > 200)
            {
                x = -200;
                y -= 30;
            }
        }
    }
}
