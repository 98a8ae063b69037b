/*
 * AssetBundle resource fetched through Unity's versioned cache, so the same url with a new version
 * downloads again; its asset is the bundle's main asset.
 */
using UnityEngine;

/// <summary>
/// AssetBundle 对象资源，按版本号走缓存下载
/// </summary>
public class ObjResource : Resource
{
    public int version;

    public ObjResource(string name, string url, int version, bool needUnload)
        : base(name, url, needUnload)
    {
        this.version = version;
        this.www = WWW.LoadFromCacheOrDownload(url, version);
    }

    protected override UnityEngine.Object getAsset()
    {
        return www.assetBundle.mainAsset;
    }
}
