/*
 * Base class for UI panels, giving lifecycle hooks and static helpers that edit NGUI widgets on
 * named children. activePanel arms a flag so the next onUpdate call runs onFirstUpdate once;
 * subclasses overriding activePanel must call the base version to keep this. Most helpers find a
 * child by path, fetch one widget and return quietly when either is missing. The instance
 * overloads apply the static ones to this panel's own transform. The creation helpers place new or
 * pooled objects at the parent's origin, and clearListChildGameObjects returns pooled children to
 * the pool and destroys the rest.
 */
using System;
using UnityEngine;

public class PanelBase : MonoBehaviour {
    public bool isPersisten;
    public bool isModel = true;
    /// <summary>
    /// Set by activePanel and cleared once onFirstUpdate has run; it drives the one-shot call in
    /// onUpdate.
    /// </summary>
    protected bool needFirstUpdate;

    // Use this for initialization
    void Start() {
	
    }

    public virtual void activePanel() {
        needFirstUpdate = true;
    }

    public virtual void OnUiActive() {

    }

    public virtual void deactivePanel() {
    }

    public bool isVisible() {
        return gameObject.activeSelf;
    }

    public virtual void onPush() {

    }

    public virtual void onPop() {

    }

    public virtual void onFirstUpdate() {
        needFirstUpdate = false;
    }

    public virtual void onUpdate() {
        // Clearing the flag here as well as in the base onFirstUpdate keeps the call one-shot even
        // when an override skips the base call.
        if (needFirstUpdate) {
            onFirstUpdate();
            needFirstUpdate = false;
        }
    }

    /// <summary>
    /// A missing child or a child without a UILabel makes this a no-op rather than an error.
    /// </summary>
    public static void setChildLabelText(Transform root,string name, string text) {
        Transform c = root.transform.Find(name);
        if (c == null) {
            return;
        }
        UILabel lbl = c.GetComponent<UILabel>();
        if (lbl == null) {
            return;
        }
        lbl.text = text;
    }

    public void setChildLabelText(string name,string text) {
        setChildLabelText(transform, name, text);
    }

    public static void setChildSpriteName(Transform root, string name,string spriteName) {
        Transform c = root.transform.Find(name);
        if (c == null) {
            return;
        }
        UISprite sprite = c.GetComponent<UISprite>();
        if (sprite == null) {
            return;
        }
        sprite.spriteName = spriteName;
        // MakePixelPerfect resizes the sprite to the native size of the new image, so any size set
        // earlier is replaced.
        sprite.MakePixelPerfect();
    }

    /// <summary>
    /// 设置sprite颜色
    /// </summary>
    public static void setChildSpriteColor(Transform root, string name, Color clr) {
        Transform c = root.transform.Find(name);
        if (c == null) {
            return;
        }
        UISprite sprite = c.GetComponent<UISprite>();
        if (sprite == null) {
            return;
        }
        sprite.color = clr;
    }

    public static void setChildSpriteName(Transform root, string name, string atlasName, string spriteName) {
        Transform c = root.transform.Find(name);
        if (c == null) {
            return;
        }
        UISprite sprite = c.GetComponent<UISprite>();
        if (sprite == null) {
            return;
        }

        // A null or empty atlasName, or an atlas that fails to load, keeps the sprite's current
        // atlas and only swaps the sprite name.
        if (!string.IsNullOrEmpty(atlasName)) {
            UIAtlas pa = Resources.Load(atlasName, typeof(UIAtlas)) as UIAtlas;
            if (pa) {
                sprite.atlas = pa;
            }
        }
        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();
    }

    public static void setBtnNormalSprite(Transform btnTransform, string spriteName) {
        UIButton btn = btnTransform.GetComponent<UIButton>();
        if (btn == null)
        {
            return;
        }
        btn.normalSprite = spriteName;
    }

    public void setChildSpriteName(string name,string spriteName) {
        setChildSpriteName(transform, name, spriteName);
    }

    /// <param name="texname">请求资源路径 如"img002/img002_03"(不能加.png后缀)</param>
    public void setChildTexture(string name, string texname) {
        Transform c = transform.Find(name);
        if (c == null) {
            return;
        }
        UITexture tex = c.GetComponent<UITexture>();
        if (tex == null) {
            return;
        }
        // The png extension is passed separately, which is why texname carries no suffix. If the
        // load yields nothing or a non-Texture2D object, the as cast gives null and the widget's
        // texture is cleared.
        Texture2D pa = ResourceHelper.Load(texname, "png") as Texture2D;
        tex.mainTexture = pa;
    }

    public static void setChildSlider(Transform root,string name,float val) {
        Transform c = root.Find(name);
        if (c == null) {
            return;
        }
        UISlider slider = c.GetComponent<UISlider>();
        slider.value = val;
    }

    public void setChildSlider(string name , float val) {
        setChildSlider(transform, name, val);
    }

    public static void setChildSpriteFilled(Transform root, string name, float val) {
        Transform c = root.Find(name);
        if (c == null) {
            return;
        }
        UISprite sprite = c.GetComponent<UISprite>();
        sprite.fillAmount = val;
    }

    public void setChildSpriteFilled(string name, float val) {
        setChildSpriteFilled(transform, name, val);
    }

    /// <summary>
    /// 为对象添加子对象
    /// </summary>
    public static GameObject addChildGameObject(Transform parent, UnityEngine.Object res,string objName) {
        if (res == null) {
            return null;
        }
        // Assigning transform.parent keeps the world position, so scale and local position are
        // reset afterwards to put the copy at the parent's origin at unit scale.
        GameObject go = Instantiate(res) as GameObject;
        go.transform.parent = parent;
        go.transform.name = objName;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public static GameObject addChildGameObject(Transform parent,string prefab, string objName) {
        // If Resources.Load returns null, the overload above returns null without instantiating
        // anything.
        return addChildGameObject(parent,Resources.Load(prefab),objName);
    }

    public static void addChildGameObject(Transform parent, string prefab, string objName ,onLoaded cb) {
        // The prefab path serves as both pool keys. A pool hit is reused at once; a miss falls
        // back to loading and instantiating through ResourceHelper, and in that case cb runs from
        // the load callback.
        GameObject go = ObjPool.get(prefab ,prefab);
        if (go == null) {
            ResourceHelper.Instantiate(prefab, prefab, (string mname, UnityEngine.Object res) => {
                GameObject newgo = Instantiate(res) as GameObject;
                newgo.transform.parent = parent;
                newgo.transform.name = objName;
                newgo.transform.localScale = Vector3.one;
                newgo.transform.localPosition = Vector3.zero;
                cb(objName, newgo);
            }, false, true);
        }
        else {
            go.transform.parent = parent;
            go.transform.name = objName;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.gameObject.SetActive(true);
            if (cb != null) {
                cb(objName, go);
            }
        }
    }

    /// <summary>
    /// 清空列表对象
    /// </summary>
    public static void clearListChildGameObjects(Transform list) {
        if (list == null) {
            return;
        }

        // Children are copied into a separate list first because destroying or pooling them while
        // looping over childCount and GetChild would shift the indices and skip entries.
        System.Collections.Generic.List<Transform> deleteList = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < list.childCount; ++i) {
            deleteList.Add(list.GetChild(i));
        }

        foreach (Transform t in deleteList) {
            // Objects carrying ObjPoolItemAllocate go back to ObjPool for reuse. All others are
            // destroyed at once with DestroyImmediate instead of at the end of the frame.
            if (t.GetComponent<ObjPoolItemAllocate>() != null) {
                ObjPool.add(t.gameObject);
            }
            else {
                GameObject.DestroyImmediate(t.gameObject);
            }
        }
    }
}
