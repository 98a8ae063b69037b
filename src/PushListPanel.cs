/*
 * Holds push entries under its child List. Each entry is created from a prefab through the
 * inherited addChildGameObject and gets a PushListPanelItem that sets its icon, label and button
 * names. The coroutine overload waits a frame, fills the entry, then lays out the row; Awake
 * publishes the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


[AddComponentMenu("Zalrinor/UI/Panel/PushListPanel")]
public class PushListPanel : PanelBase {


    public static PushListPanel instance = null;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
    }

    public void AddItem(string itemName)
    {
        Transform tran = transform.Find("List");
        GameObject obj = addChildGameObject(tran, "prefab/ui/push/PushListPanelItem", itemName);
        // This overload only attaches the component; it sets no names and does not re-sort the
        // row.
        obj.AddComponent<PushListPanelItem>();
    }

    public IEnumerator AddItem(string itemName, float posX, string iconName, string labelName, string buttonName)
    {
        // Runs only when started as a coroutine, and adds the entry one frame later.
        yield return 0;
        Transform tran = transform.Find("List");
        GameObject obj = addChildGameObject(tran, "prefab/ui/push/PushListPanelItem", itemName);
        PushListPanelItem pushItem = obj.AddComponent<PushListPanelItem>();
        pushItem.SetPushListPanelItem(iconName, labelName, buttonName);
        SortItems(posX);
    }

    public void ModifyItem(string OldItemName, string NewItemName, string iconName, string labelName, string buttonName)
    {
        Transform tran = transform.Find("List/" + OldItemName);
        // If no entry has the old name, nothing changes.
        if (!tran)
        {
            return;
        }

        tran.gameObject.name = NewItemName;
        PushListPanelItem pushItem = tran.GetComponent<PushListPanelItem>();
        pushItem.SetPushListPanelItem(iconName, labelName, buttonName);

    }

    //整理list中所有的item,测试版本只管水平
    public void SortItems(float width)
    {
        Transform listTran = transform.Find("List");
        // GetComponentsInChildren without arguments skips inactive entries, so they take no slot
        // in the row.
        PushListPanelItem[] items = listTran.GetComponentsInChildren<PushListPanelItem>();
        float firstPos;
        // Entries are spaced 200 apart starting from firstPos, the same formula for either parity;
        // for example 2 items with width 200 start at -100, and 3 start at -200.
        if (items.Length % 2 == 0)
        {
            firstPos = (1 - items.Length) * width / 2;
        }
        else
        {
            firstPos = (1 - items.Length) * width / 2;
        }

        for (int i = 0; i < items.Length; i++)
        {
            items[i].transform.localPosition = new Vector3(firstPos, 0, 0);
            // The step is always 200 while width only sets the start. For example, 3 items with
            // width 100 land at -100, 100 and 300.
            firstPos += 200;
        }
    }

}
