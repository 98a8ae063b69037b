/*
 * When the player's body touches this mini-game entry item, the fly-up star mode starts, unless
 * the player is in the SurperMan or Attack state. Every such item under the same root is then
 * returned to the object pool. Items the player passes are pooled by HideSelf.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 小游戏入口道具
/// </summary>
public class ItemMiniGame : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(HideSelf());
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.name.Equals("playerBody"))
        {
            return;
        }

        if (Game.GetInstance().propsState != PropsState.SurperMan &&
            Game.GetInstance().propsState != PropsState.Attack)
        {
            SceneControl.Instance.FlyUpGetStarEnter(false);
        }
        Sound.getInstance().Play("voice_smallgame", 1.0f, false, true);

        //同一个星星段内全部回收，不判断距离
        ItemMiniGame[] itemMiniGameArray = transform.root.GetComponentsInChildren<ItemMiniGame>();
        for (int i = 0, iMax = itemMiniGameArray.Length; i < iMax; i++)
        {
            if (object.ReferenceEquals(itemMiniGameArray[i], this))
            {
                continue;
            }
            AddObjectPool(itemMiniGameArray[i].transform);
        }
        AddObjectPool(transform);
    }

    IEnumerator HideSelf()
    {
        yield return 0;
        // Polls once per frame until the player's axis distance to the item reaches -2 or below.
        while (PlayerControl.Pc.GetAxisDis(transform) > -2)
        {
            yield return 0;
            //人物死亡必须回收
            if (PlayerControl.Pc == null)
            {
                AddObjectPool(transform);
            }
        }
        AddObjectPool(transform);
    }

    private void AddObjectPool(Transform tran)
    {
        // The item's parent is what gets pooled, keyed by the parent's name.
        Transform itemTran = tran.parent;
        itemTran.parent = null;
        ObjectPool.GetInstance().Add(itemTran.name, itemTran.gameObject);
    }
}
