/*
 * WWW-loaded resource with a reference count and a list of loaded callbacks. load is polled: it
 * creates the request if none exists and, once done, moves to RS_LOADED, or on error to RS_FINI
 * while calling waiters with null. implement then takes the asset from the subclass's getAsset,
 * marks it implemented and calls waiters with it. After that, notifyLoaded answers at once. clean
 * disposes the request and returns to RS_FINI.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// WWW 加载的资源：引用计数，加载状态 RS_LOADING→RS_LOADED→RS_FINI，由 ResourceLoader.loadAll 每帧推进
/// </summary>
public class Resource
{
    public string name;
    public string url;
    public WWW www;
    /// <summary>
    /// Starts at 1 for the requester that created it.
    /// </summary>
    public int reference = 1;
    public ResourceStatus status = ResourceStatus.RS_LOADING;

    /// <summary>
    /// 清理时是否卸载 AssetBundle
    /// </summary>
    protected bool needUnload;
    protected UnityEngine.Object asset;
    protected bool implemented;
    protected List<onLoaded> loadedDelegates = new List<onLoaded>();

    public Resource(string name, string url, bool needUnload)
    {
        this.name = name;
        this.url = url;
        this.needUnload = needUnload;
    }

    public void addLoadedDelegate(onLoaded cb)
    {
        loadedDelegates.Add(cb);
    }

    /// <summary>
    /// 已加载完成时立即回调，否则等加载完成
    /// </summary>
    public void notifyLoaded(onLoaded cb)
    {
        if (implemented)
        {
            cb(name, asset);
            return;
        }
        addLoadedDelegate(cb);
    }

    /// <summary>
    /// 推进加载：下载完成转 RS_LOADED，出错转 RS_FINI
    /// </summary>
    public void load()
    {
        if (www == null)
        {
            // Subclasses that create their own request in the constructor, like ObjResource, keep
            // it.
            www = new WWW(url);
        }
        if (!www.isDone)
        {
            return;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("资源加载失败:" + url + "," + www.error);
            status = ResourceStatus.RS_FINI;
            callLoaded(null);
            return;
        }
        status = ResourceStatus.RS_LOADED;
    }

    /// <summary>
    /// 取出资源并回调等待者
    /// </summary>
    public virtual bool implement()
    {
        // On error, waiters were already called with null by load, so nothing is called again
        // here.
        if (www == null || !string.IsNullOrEmpty(www.error))
        {
            return false;
        }
        asset = getAsset();
        implemented = true;
        callLoaded(asset);
        return true;
    }

    protected virtual UnityEngine.Object getAsset()
    {
        return null;
    }

    protected void callLoaded(UnityEngine.Object obj)
    {
        // The list is swapped out before the loop, so callbacks that register during it land in
        // the new list, and each delegate runs only once.
        List<onLoaded> list = loadedDelegates;
        loadedDelegates = new List<onLoaded>();
        foreach (onLoaded cb in list)
        {
            cb(name, obj);
        }
    }

    public void clean()
    {
        if (www != null)
        {
            if (needUnload && www.assetBundle != null)
            {
                // Unload(false) frees the bundle but keeps objects already taken from it.
                www.assetBundle.Unload(false);
            }
            www.Dispose();
            www = null;
        }
        asset = null;
        implemented = false;
        status = ResourceStatus.RS_FINI;
    }
}
