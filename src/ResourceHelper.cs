/*
 * Static entry points for loading assets. Instantiate and Load read straight from Resources;
 * LoadMp3 tries Resources and then falls back to ResourceLoader's ogg queue; LoadWWW and LoadObj
 * register or re-register asset bundle resources in ResourceLoader; LoadXmlDoc picks between an
 * AssetBundleManager coroutine and Config's local reader. cachedResources is a shared list of
 * bundles that ClearnAllCachedResources unloads and empties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class ResourceReference
{
    public string url = null;
    public AssetBundle asset = null;
    public int reference = 0;
}

public class ResourceVersionPath
{
    public int id = 0;
    public string path = null;
    public int version = 0;
}


public class ResourceHelper
{
    public static List<ResourceReference> cachedResources = new List<ResourceReference>();

	public static void ClearnAllCachedResources ()
	{
        // Unload(false) frees each bundle but keeps objects already loaded from it. If any unload
        // throws, the error is logged and the list is not cleared.
        try
        {
            for (int i = 0; i < cachedResources.Count; i++)
            {
                cachedResources[i].asset.Unload(false);
            }
            cachedResources.Clear();
            Resources.UnloadUnusedAssets();
        }
        catch (Exception e)
        {
            Debug.LogError("RESCLEAN:\t\t" + e.Message);
        }
	}

    private static AssetBundle loadFromFile(string full_url)
    {
        // Returns null for a missing file; otherwise reads the whole file into memory and builds
        // the bundle from those bytes.
        if (!File.Exists(full_url))
        {
            return null;
        }

        byte[] bytes = File.ReadAllBytes(full_url);
        AssetBundle asset = AssetBundle.CreateFromMemoryImmediate(bytes);
        return asset;
    }

    public static UnityEngine.Object Load(string url, string ext = "prefab")
    {
        return Resources.Load(url);
    }

    public static void Instantiate(string name, string url, onLoaded cb, bool auto_clean = true, bool resource_only = false)
    {
        UnityEngine.Object obj = Resources.Load(url);
        // The callback runs before Instantiate returns, with null when Resources has nothing at
        // url.
        cb(name, obj);
    }

    public static void LoadMp3(string name, string url, onLoaded cb, bool threeD = false)
    {
        UnityEngine.Object obj = Resources.Load(url);
        // A Resources hit is delivered at once; otherwise an existing loader entry under this name
        // gets the callback, and a new ogg resource is queued only when none exists.
        if(obj != null)
        {
            cb(name, obj);
            obj = null;
            return;
        }
        Resource res = ResourceLoader.getInstance().getResource(name);
        if(res == null)
        {
            ResourceLoader.getInstance().addOggResource(name, url, cb, threeD);
            return;
        }
        res.notifyLoaded(cb);
    }

    public static WWW LoadWWW(string name, string url , int version = 1)
    {
        Resource res = ResourceLoader.getInstance().getResource(name);
        if (res == null)
        {
            res = ResourceLoader.getInstance().addObjResource(name, url, null, version, false);
        }
        else
        {
            // An entry without a www or bundle is dropped and registered again; remove only
            // touches loaded entries, so a still-pending entry comes back from addObjResource with
            // its reference raised.
            if (res.www == null || res.www.assetBundle == null)
            {
                Debug.Log("reload again:" + url);
                ResourceLoader.getInstance().remove(name);
                res = ResourceLoader.getInstance().addObjResource(name, url, null, version, false);
            }
        }
        return res.www;
    }

    public static ObjResource LoadObj(string name, string url, int version = 1)
    {
        Resource res = ResourceLoader.getInstance().getResource(name);
        if (res == null)
        {
            res = ResourceLoader.getInstance().addObjResource(name, url, null, version, false);
        }
        else
        {
            if (res.www == null || res.www.assetBundle == null)
            {
                Debug.Log("reload again:" + url);
                ResourceLoader.getInstance().remove(name);
                res = ResourceLoader.getInstance().addObjResource(name, url, null, version, false);
            }
        }
        // Null if the entry under this name is not an ObjResource.
        return res as ObjResource;
    }

    public delegate void XmlDocLoaded(XmlDocument doc);

    public static void LoadXmlDoc(string fileName, XmlDocLoaded loaded)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        Debug.Log("Load:" + fileName);

        if (Config.GetAssetBundleEnable)
        {
            // Bundle names use $ in place of dots, so "/dat/ResourceDependencies.xml" is asked for
            // as "StreamingAssets/dat/ResourceDependencies$xml"; loaded runs when the coroutine
            // delivers it.
            fileName = fileName.Replace(".", "$");
            AssetBundleManager instance = AssetBundleManager.Instance();
            instance.StartCoroutine(instance.LoadResource("StreamingAssets" + fileName, false, (string _url, UnityEngine.Object _obj) => {
                TextAsset t = _obj as TextAsset;
                doc.LoadXml(t.text);

                if (loaded != null)
                {
                    loaded(doc);
                }
            }));
        }
        else
        {
            Debug.Log("Load2:" + fileName);
            doc = Config.getLocalXmlDoc(fileName);
            // On this path loaded runs before LoadXmlDoc returns.
            loaded(doc);
        }
    }
}
