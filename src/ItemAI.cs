/*
 * Records which item id an instance holds and the local time setData was called.
 */
using System;
using UnityEngine;

/// <summary>
/// 物品实例信息...用来存储状态信息的
/// </summary>
public class ItemAI:MonoBehaviour
{
    public int item_id;
    public DateTime time;

    public ItemAI()
    {
   
    }

    public void setData(int id)
    {
        item_id = id;
        time = System.DateTime.Now;
    }
}
