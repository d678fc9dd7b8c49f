/*
 * Rebuilds the object's footprint under its "03Grid" child. GenerateGrid deletes the old tiles and
 * scans the Grid text once for size and anchor. It then spawns a 128-unit tile for each '1' or
 * '2', placed relative to that anchor, and takes each tile's weight from the same row and column
 * of GridPathFinding. Awake instead gathers sprites and tile info from tiles already present.
 */
using rStore;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BaseSprite))]
public class BaseGrid : MonoBehaviour {

	public GameObject GridObject;
	public int Cols;
	public int Rows;
	public Vector2 Pivot;
	/// <summary>
	/// One text line per row: '2' marks the anchor tile, '1' a plain tile, and any other character
	/// leaves a gap.
	/// </summary>
	public string Grid = "1";
	public string GridPathFinding = "*";
	public List<tk2dSprite> GridObjects;
	public List<DragObjectMobile> GridObjectsInfo;

	private BaseSprite _baseSprite;

	void Awake(){
		_baseSprite = gameObject.GetComponent<BaseSprite>();
		if (_baseSprite==null)
			_baseSprite = gameObject.GetComponent<CSprite>();
		GridObject = gameObject.transform.Find("03Grid").gameObject;

		GridObjects = new List<tk2dSprite>();
		GridObjectsInfo = new List<DragObjectMobile>();
		foreach (Transform child in GridObject.transform )
		{
			GridObjects.Add (child.GetComponent<tk2dSprite>());
			GridObjectsInfo.Add (child.GetComponent<DragObjectMobile>());
		}
	}

	public void GenerateGrid()
	{
		GridObject = gameObject.transform.Find("03Grid").gameObject;
		//Clear existing grids
		if (GridObject != null)
		{
			// Iterates backwards so that removing a child does not shift the indices still to be
			// visited.
			for (int i = GridObject.transform.childCount - 1; i >= 0; i--) {
				DestroyImmediate(GridObject.transform.GetChild(i).gameObject);
			}
		}
		string[] Lines = Grid.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
		string[] LinesPathFinding = GridPathFinding.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

		Cols = 0;
		Rows = 0;
		Pivot = Vector2.zero;
		GridObjects.Clear();
		GridObjectsInfo.Clear();

		int row = -1;
		foreach (string Line in Lines)
		{
			row++;
			// Rows ends as the index of the last line, so three lines give 2.
			if (row > Rows) Rows = row;
			
			for (int i = 0; i <= Line.Length - 1; i++)
			{
				if ((i + 1) > Cols) Cols = i + 1;
				// If several '2's appear, the last one scanned becomes the pivot.
				if (Line[i].Equals('2'))
					Pivot = new Vector2(i, row);
			}			
		}


		row = -1;
		foreach (string Line in Lines)
		{
			row++;
			for (int i = 0; i <= Line.Length - 1; i++)
			{				
                if (Line[i].Equals('1') | Line[i].Equals('2'))
                {
					GameObject tile = Instantiate(Resources.Load("Grid")) as GameObject;
					tile.transform.parent = GridObject.transform;
					// Example: Grid "121" gives Pivot (1,0), so the tile at i=0 sits at x=-128
					// with GridPosition (-1,0), and later rows move toward negative z.
					tile.transform.localPosition = new Vector3((i * 128) - (Pivot.x * 128f), 0, -((row * 128) - Pivot.y * 128f));
                    tile.name = "Grid";
                    tile.GetComponent<tk2dSprite>().SortingOrder = -1;
                    tile.GetComponent<DragObjectMobile>().GridPosition = new Vector2(i - Pivot.x,row- Pivot.y);
                    // GridPathFinding needs a character at every tile's row and column, or the
                    // indexing throws; '0' gives weight 0, '1' gives 1 and anything else gives
                    // 1000.
                    switch (LinesPathFinding[row][i].ToString())
					{
						case "0":
							tile.GetComponent<DragObjectMobile>().PathFindingWeight = 0;
							break;
						case "1":
							tile.GetComponent<DragObjectMobile>().PathFindingWeight = 1;
							break;
						default:
							tile.GetComponent<DragObjectMobile>().PathFindingWeight = 1000;
							break;
					}


					GridObjects.Add (tile.GetComponent<tk2dSprite>());
					GridObjectsInfo.Add (tile.GetComponent<DragObjectMobile>());
				}
				
			}
		}
	}
}
