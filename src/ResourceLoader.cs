using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class ResourceType
{
    public const string NONE = "";
    public const string PREFAB = "$prefab";
    public const string PNG = "$png";
    public const string JPG = "$jpg";
    public const string SHADER = "$shader";
    public const string TGA = "$tga";
    public const string FBX = "$fbx";
    public const string MAT = "$mat";
    public const string ANIM = "$anim";
    public const string CONTROLLER = "$controller";
}

public class ResourceLoader
{
    public static string AssetBundleExt = ".assetbundle";

    protected static ResourceLoader instance;
    public static ResourceLoader getInstance()
    {
        if (instance == null)
        {
            instance = new ResourceLoader();
        }

        return instance;
    }

    public static string getRawBasePathNoPrefex()
    {
        string m_streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        string m_fileProtocol = "file://";
        string m_androidAbPath = Application.dataPath + "!/assets";
        string m_androidAbProtocol = "jar:file://";
        string m_iosAbPath = Application.dataPath + "/Raw";
#if UNITY_EDITOR
        return m_streamingAssetsPath + "/android";
#elif UNITY_ANDROID
        return m_androidAbProtocol + m_androidAbPath;
#elif UNITY_IPHONE
        return m_iosAbPath + "/android";
#else
        return string.Empty;
#endif
    }

    public static string getRawBasePath()
    {
        string m_streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        string m_fileProtocol = "file://";
        string m_androidAbPath = Application.dataPath + "!/assets";
        string m_androidAbProtocol = "jar:file://";
        string m_iosAbPath = Application.dataPath + "/Raw";
#if UNITY_EDITOR
        return m_fileProtocol + m_streamingAssetsPath + "/android";
#elif UNITY_ANDROID
        return m_androidAbProtocol + m_androidAbPath;
#elif UNITY_IPHONE
        return m_iosAbPath + "/android";
#else
        return string.Empty;
#endif
    }

    public static string getBasePathNoPrefex()
    {
        string m_streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        string m_fileProtocol = string.Empty;
        string m_androidAbPath = Application.dataPath + "!/assets";
        string m_androidAbProtocol = string.Empty;
        string m_iosAbPath = Application.dataPath + "/Raw";
#if UNITY_EDITOR
        return m_androidAbProtocol + m_androidAbPath + "/android";
#elif UNITY_ANDROID
        return m_androidAbProtocol + m_androidAbPath + "/android";
#elif UNITY_IPHONE
        return m_iosAbPath + "/android";
#else
        return string.Empty;
#endif
    }

    public static string getBasePath()
    {
        string m_streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        string m_fileProtocol = "file://";
        string m_androidAbPath = Application.dataPath + "!/assets";
        string m_androidAbProtocol = "jar:file://";
        string m_iosAbPath = Application.dataPath + "/Raw";
#if UNITY_EDITOR
        return m_androidAbProtocol + m_androidAbPath + "/android";
#elif UNITY_ANDROID
        return m_androidAbProtocol + m_androidAbPath + "/android";
#elif UNITY_IPHONE
        return m_iosAbPath + "/android";
#else
        return string.Empty;
#endif
    }

    protected List<Resource> resources = new List<Resource>();
    protected Dictionary<string, Resource> loaded = new Dictionary<string, Resource>();

    protected void addResource(Resource res)
    {
        this.resources.Add(res);
    }

    public Resource addObjResource(string name, string url, onLoaded cb, int version, bool needUnload)
    {
        Resource res = this.getResource(name);
        if (res != null)
        {
            res.reference++;
            if (cb != null)
            {
                res.addLoadedDelegate(cb);
            }
        }
        else
        {
            res = new ObjResource(name, url + AssetBundleExt, version, needUnload);
            if( cb != null )
            {
                res.addLoadedDelegate(cb);
            }
            this.addResource(res);
        }
        return res;
    }

    public void addOggResource(string name, string url, onLoaded cb, bool threeD = false)
    {
        Resource res = this.resources.Find((Resource x) => { return x.name.ToLower() == name.ToLower(); });
        if (res != null)
        {
            res.addLoadedDelegate(cb);
        }
        else
        {
            res = new OggResource(name, url, threeD);
            res.addLoadedDelegate(cb);
            this.addResource(res);
        }
    }

    public void removeAll()
    {
        foreach (var item in this.loaded)
        {
            item.Value.clean();
        }
        this.loaded.Clear();
    }

    public void remove( string name )
    {
        if( this.loaded.ContainsKey(name.ToLower()) )
        {
            this.loaded[name.ToLower()].reference--;
            if(this.loaded[name.ToLower()].reference <= 0)
            {
                this.loaded[name.ToLower()].clean();
                this.loaded.Remove(name.ToLower());
            }
        }
    }

	public Resource getResource(string name)
	{
		if( !this.loaded.ContainsKey(name.ToLower()) )
		{
			Resource res = this.resources.Find( (Resource x) => { return x.name.ToLower() == name.ToLower(); } );
			return res;
		}
		return this.loaded[name.ToLower()];
	}

	public bool loadAll()
	{
        if (this.resources.Count == 0)
        {
            return true;
        }

		List<Resource> loadings = this.resources.FindAll( (Resource x) => { return x.status == ResourceStatus.RS_LOADING; } );
		foreach( Resource item in loadings )
		{
			item.load();
		}

        //取消分帧加载方式，resources中的资源会等待实例化;
        List<Resource> loadeds = this.resources.FindAll( (Resource x) => { return x.status == ResourceStatus.RS_LOADED; } );
		foreach( Resource item in loadeds )
		{
			item.implement();
			this.loaded.Add( item.name.ToLower(), item );
			this.resources.Remove( item );
        }

        List<Resource> finis = this.resources.FindAll((Resource x) => { return x.status == ResourceStatus.RS_FINI; });
        foreach (Resource item in finis)
        {
            this.resources.Remove(item);
        }

        return this.resources.Count == 0;
	}
}
