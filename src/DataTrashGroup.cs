/*
 * Trash entries that can be drawn uniformly at random or filtered by group number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DataTrashGroup : DataCardGroup
{
    public List<DataTrash> data;


    public DataTrashGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataTrash Any()
    {
        // Returns null when there is nothing to draw.
        if (0 == data.Count)
        {
            return null;
        }
        // The integer upper bound is exclusive, so index stays in [0, Count).
        var index = UnityEngine.Random.Range(0, data.Count);
        return data[index];
    }

    public DataTrash[] Find(int group)
    {
        return data.FindAll((DataTrash x) => { return x.group == group; }).ToArray();
    }
}
