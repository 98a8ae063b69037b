/*
 * Hands out names at random without returning the same name twice in a row. InitIndexs builds the
 * full index set and must run before GetName when there is more than one name. ObstacleInfo adds a
 * level to the same behaviour.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ViewInfo
{
    public string[] Names { get; set; }

    public int[] Indexs { get; set; }

    public List<int> IndexList { get; set; }

    public void InitIndexs()
    {
        if (this.Names == null) return;
        if (this.IndexList == null) this.IndexList = new List<int>();

        this.Indexs = new int[this.Names.Length];

        for (int i = 0; i < this.Indexs.Length; i++)
        {
            this.Indexs[i] = i;
            this.IndexList.Add(i);
        }

        this.IndexList.TrimExcess();
    }

    /// <summary>
    /// Each pick is removed from IndexList; once it empties, it is refilled with every index except
    /// the one just picked. Example with A, B, C: all three come out in random order, then the next
    /// round starts without the last one.
    /// </summary>
    public string GetName()
    {
        if (this.Names.Length == 1) return this.Names[0];

        string sec = string.Empty;
        int index = 0;
        if (this.IndexList.Count == 1)
        {
            index = this.IndexList[0];
        }
        else
        {
            int tempRandomIndex=0;
            int counter = this.IndexList.Count;
            tempRandomIndex = Random.Range(0, counter);
            index = this.IndexList[tempRandomIndex];
        }

        this.IndexList.Remove(index);
        if (this.IndexList.Count == 0)
        {
            this.IndexList = this.Indexs.ToList();
            this.IndexList.Remove(index);
            this.IndexList.TrimExcess();
        }

        sec = this.Names[index];

        return sec;
    }
}

public class ObstacleInfo : ViewInfo
{
    public int Level { get; set; }
}
