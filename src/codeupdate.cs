/*
 * Optionally loads a code assembly from an asset bundle, then starts the game by adding a Startup
 * component. With CodeUpdateEnable set, Download fetches a version bundle and then the code bundle
 * cached under that version, and loads its bytes as an assembly kept statically. GetType then
 * resolves names from that assembly. If a download fails, or updating is off, GetType falls back
 * to Type.GetType. In every case Config's AssetBundleEnable field is set by reflection before
 * Startup is added.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

public class CodeUpdate : MonoBehaviour
{
    private static Assembly assembly = null;
    static string extensionName = ".assetbundle";
    public bool CodeUpdateEnable = false;
    public bool AssetBundleEnable = false;

    private void Start()
    {
        Debug.Log(CodeUpdateEnable ? "已启用代码更新功能" : "使用本地代码");

        StartCoroutine(Download());
    }

    private string GetPath(string url)
    {
        string path = string.Empty;
        // Only mobile players and the editors get a path. Mobile uses a remote server and the
        // editors use a local StreamingAssets file; any other platform gets the empty string.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "http://203.0.113.10:20001/CodeUpdate/" + url + extensionName;
        }
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = "file://" + Application.dataPath + "/StreamingAssets/android/CodeUpdate/" + url + extensionName;
        }
        Debug.Log(path);
        return path;
    }

    private IEnumerator Download()
    {
        if (CodeUpdateEnable)
        {
            WWW wwwVersion = new WWW(GetPath("ClassLibraryVersion$bytes"));
            yield return wwwVersion;

            int version = 1;
            if (!string.IsNullOrEmpty(wwwVersion.error))
            {
                Debug.LogError(wwwVersion.error);
                SetFiledValue("Config", "AssetBundleEnable", AssetBundleEnable);
                gameObject.AddComponent(GetType("Startup"));
                yield break;
            }

            TextAsset assetVersion = wwwVersion.assetBundle.mainAsset as TextAsset;
            version = int.Parse(assetVersion.text);

            // The parsed number is the cache version, so a bundle already cached under the same
            // version is reused instead of downloaded again; int.Parse throws on non-numeric text.
            WWW wwwCode = WWW.LoadFromCacheOrDownload(GetPath("ClassLibrary$bytes"), version);
            while (!wwwCode.isDone)
            {
                yield return null;
            }
            if (!string.IsNullOrEmpty(wwwCode.error))
            {
                Debug.LogError(wwwCode.error);
                SetFiledValue("Config", "AssetBundleEnable", AssetBundleEnable);
                gameObject.AddComponent(GetType("Startup"));
                yield break;
            }
            TextAsset assetCode = wwwCode.assetBundle.mainAsset as TextAsset;

            assembly = Assembly.Load(assetCode.bytes);
            // The version is stored as a string in Config's static field.
            SetFiledValue("Config", "ClassLibraryVersion", version.ToString());
        }
        SetFiledValue("Config", "AssetBundleEnable", AssetBundleEnable);
        Component c = gameObject.AddComponent(GetType("Startup"));
    }

    private static void SetFiledValue(string className, string filedName, object value)
    {
        Type type = GetType(className);
        // Finds a static field, public or not. If the class or field is missing, type or info is
        // null and the next call throws.
        FieldInfo info = type.GetField(filedName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        info.SetValue(null, value);
    }

    /// <summary>
    /// 如果通过项目文件引用了类，通过该方式调用
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    public static Type GetType(string typeName)
    {
        if (assembly != null)
        {
            return assembly.GetType(typeName);
        }
        else
        {
            return Type.GetType(typeName);
        }
    }

}
