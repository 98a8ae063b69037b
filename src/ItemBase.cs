/*
 * Base behaviour for pickup items. An item can be blown toward the player's throw anchor, or left
 * standing and unloaded after three seconds. Awake chooses the object that moves, and Start
 * records its local position so ThrowComplete can restore it. Subclasses that override these must
 * call the base versions.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 道具基类，排除Hp道具
/// </summary>
[AddComponentMenu("Baba/Item/ItemBase")]
public class ItemBase : MonoBehaviour
{
    protected bool isThrow_b;
    private GameObject obj;
    public GameObject Obj
    {
        get { return obj; }
        protected set { obj = value; }
    }

    private Vector3 localPos;

    protected virtual void Awake()
    {
        InitObj();
    }

    protected virtual void Start()
    {
        localPos = obj.transform.localPosition;
    }

    /// <summary>
    /// An item with no parent, or whose parent's name contains obstacle, fork or stage in any case,
    /// moves itself. Otherwise the whole parent moves.
    /// </summary>
    private void InitObj()
    {
        if (transform.parent != null)
        {
            string name = transform.parent.gameObject.name;
            string lowerName = name.ToLower();
            if (lowerName.Contains("obstacle") || lowerName.Contains("fork") || lowerName.Contains("stage"))
            {
                obj = gameObject;
            }
            else
            {
                obj = transform.parent.gameObject;
            }
        }
        else
        {
            obj = gameObject;
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
    }

    /// <summary>
    /// 被吹走
    /// </summary>
    public virtual void ThrowPos()
    {
        isThrow_b = true;

        Hashtable hashTable = new Hashtable();
        hashTable.Add("position", PlayerControl.Pc.ThrowPos(PlayerControl.Pc.ThrowForwardAchor.position));
        hashTable.Add("easetype", iTween.EaseType.linear);
        hashTable.Add("time", 0.5f);
        hashTable.Add("islocal", false);
        // The callback goes to this component's game object, which may differ from Obj, the object
        // being moved.
        hashTable.Add("oncomplete", "ThrowComplete");
        hashTable.Add("oncompletetarget", gameObject);
        iTween.MoveTo(Obj, hashTable);
    }

    /// <summary>
    /// 保持原位生成
    /// </summary>
    public void KeepStand()
    {
        // Unparenting keeps the world position, so the item stays where it is regardless of its
        // former parent.
        if (Obj.transform.parent)
        {
            Obj.transform.parent = null;
        }
        StartCoroutine("AfterKeepStand");
    }

    protected IEnumerator AfterKeepStand()
    {
        yield return new WaitForSeconds(3f);

        SceneControl.Instance.UnLoadResObject(Obj, Obj.name);
    }

    /// <summary>
    /// 被吹走动画完毕
    /// </summary>
    protected void ThrowComplete()
    {
        obj.transform.localPosition = localPos;
        Obj.SetActive(false);
    }
}
