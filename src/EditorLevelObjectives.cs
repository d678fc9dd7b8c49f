/*
 * Dialog that packs the visible goal widgets into one column from the top, and asks the board
 * editor to refresh its objectives whenever it is shown.
 */
using UnityEngine;

public class EditorLevelObjectives : MonoBehaviour
{
    public GameObject[] Objectives;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        var x = -40;
        var y = -50;
        foreach (var widget in Objectives)
        {
            // Widgets scaled to zero are skipped, so with only the first and third visible they
            // land at y -50 and -87.
            if (widget.transform.localScale != Vector3.zero)
            {
                widget.transform.localPosition = new Vector3(x, y, -1);
                y -= 37;
            }
        }
    }

    private void OnEnable()
    {
        if (BoardEditor.instance)
            BoardEditor.instance.UpdateBoardObjectives();
    }

    public void Close()
    {
        GameUtils.CloseDialog(gameObject, 0);
    }
}
