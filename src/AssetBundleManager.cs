/*
 * Loads AssetBundles and downloads update zips into Application.persistentDataPath, both as
 * coroutines, so a MonoBehaviour must start them; the singleton supplies one that survives scene
 * loads. LoadResource reads a bundle from the persistent folder when an updated copy exists there,
 * and from the packaged base path otherwise, and hands its main asset to the callback.
 * downloadAndUnzip fills that persistent folder, so later LoadResource calls pick up the updated
 * bundles.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.IO.Compression;

/// <summary>
/// AssetBundle 加载，资源包下载与解压
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    private static AssetBundleManager instance;

    public static AssetBundleManager Instance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("AssetBundleManager");
            // Kept across level loads, so coroutines started on this object are not stopped by a
            // scene change.
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<AssetBundleManager>();
        }
        return instance;
    }

    /// <summary>
    /// 加载 url 对应的 AssetBundle 并回调它的主资源；更新下载到 persistentDataPath 的包优先于包内的。
    /// unload 为 true 时回调后卸载包
    /// </summary>
    public IEnumerator LoadResource(string url, bool unload, onLoaded cb)
    {
        string path = Application.persistentDataPath + "/" + url + ResourceLoader.AssetBundleExt;
        string full_url = File.Exists(path) ? "file://" + path : ResourceLoader.getRawBasePath() + "/" + url + ResourceLoader.AssetBundleExt;

        WWW www = new WWW(full_url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("LoadResource:" + full_url + "," + www.error);
            // On failure the callback still runs, with a null asset, so every caller has to handle
            // null.
            cb(url, null);
            yield break;
        }

        AssetBundle bundle = www.assetBundle;
        cb(url, bundle.mainAsset);
        if (unload)
        {
            // Unload(false) drops the bundle's data but keeps assets already taken from it, such
            // as the main asset just passed on.
            bundle.Unload(false);
        }
    }

    /// <summary>
    /// 下载 zip 并解压到 persistentDataPath，每解压一个文件报告一次进度，最后一次 progress 为 1
    /// </summary>
    public static IEnumerator downloadAndUnzip(string url, AndroidZipper.UnzipListener progress)
    {
        Debug.Log("DOWNLOAD:" + url);
        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("DOWNLOAD ERROR:" + url + "," + www.error);
            yield break;
        }

        string directory = Application.persistentDataPath;
        using (ZipArchive zip = new ZipArchive(new MemoryStream(www.bytes), ZipArchiveMode.Read))
        {
            int totalSize = 0;
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                totalSize += (int)entry.Length;
            }

            // Progress counts entries, not bytes: with 4 entries the listener sees 0.25, 0.5, 0.75
            // and 1, with the uncompressed byte totals passed alongside.
            int count = zip.Entries.Count;
            int decompressionSize = 0;
            for (int i = 0; i < count; i++)
            {
                ZipArchiveEntry entry = zip.Entries[i];
                string path = Path.Combine(directory, entry.FullName);
                // An entry with an empty Name is a directory, so only the folder is created.
                if (string.IsNullOrEmpty(entry.Name))
                {
                    Directory.CreateDirectory(path);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
                decompressionSize += (int)entry.Length;
                progress((float)(i + 1) / count, decompressionSize, totalSize);
                // One entry per frame, so a large archive is spread over frames.
                yield return null;
            }
            // An empty archive still reports completion once.
            if (count == 0)
            {
                progress(1, 0, 0);
            }
        }
    }
}
