/*
 * Shows the parent CTile's grid position as text, refreshed every frame; a tile at (3, 7) reads "3
 * -7".
 */
using UnityEngine;

public class PlanoGridDebugLabel : MonoBehaviour
{
    CTile tile;
    tk2dTextMesh text;

    void Start()
    {
        tile = transform.parent.gameObject.GetComponent<CTile>();
        text = gameObject.GetComponent<tk2dTextMesh>();

    }

    void Update()
    {
        text.text = (int)tile.GridPosition.x + " -" + (int)tile.GridPosition.y;
    }
}
