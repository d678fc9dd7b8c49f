/*
 * Counts placed garden objects per Id. UpdateCounter empties the dictionary and rebuilds it from
 * Garden.AllPlantations, keeping only CSprite entries. IsoManager calls it once a second, so a
 * removal by Delete lasts only until the next rebuild. Enumerating the list yields the GridObject
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridObjectList : IEnumerable<GridObject>
{
    public GridObjectList()
    {
        ObjectList = new Dictionary<string, GridObject>();
    }

    public Dictionary<string, GridObject> ObjectList { get; }

    public IEnumerator<GridObject> GetEnumerator()
    {
        foreach (var kv in ObjectList) yield return kv.Value;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public int QtdeNaCena(string id)
    {
        GridObject gridObject;
        return ObjectList.TryGetValue(id, out gridObject) ? gridObject.Qtde : 0;
    }

    public void Delete(GridObject gridObject)
    {
        ObjectList.Remove(gridObject.Id);
    }

    public void UpdateCounter()
    {
        var allPlantations = Garden.garden.AllPlantations;
        ObjectList.Clear();
        foreach (var p in allPlantations)
        {
            // Three plantations sharing the Id "rose" give one entry with Qtde 3.
            if (p as CSprite)
            {
                if (!ObjectList.ContainsKey(p.Id))
                    ObjectList.Add(p.Id, new GridObject(p.Id, 0));
                ObjectList[p.Id].Qtde++;
            }
        }
    }
}

public class GridObject
{
    public string Id;
    public int Qtde;

    public GridObject(string _id, int _qtde)
    {
        Id = _id;
        Qtde = _qtde;
    }
}
