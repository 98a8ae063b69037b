/*
 * Downloads a new APK from resUrl into the app's persistent data folder and hands the saved path
 * to the Android activity's installApk; StartUpdate only logs the versions and starts the download
 * coroutine, which does the rest.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// 下载新版本APK并交给安卓端安装
/// </summary>
public class UpdaterBehaviour : MonoBehaviour
{
    public void StartUpdate(string sceneName, float curVersion, float curVersion2, float newApkVersion, string resUrl, string apkFileName)
    {
        Debug.Log("UPDATE APK(" + sceneName + "):" + curVersion + "," + curVersion2 + "->" + newApkVersion);
        StartCoroutine(DownloadApk(resUrl + "/" + apkFileName, Application.persistentDataPath + "/" + apkFileName));
    }

    IEnumerator DownloadApk(string url, string path)
    {
        WWW www = new WWW(url);
        yield return www;

        // On a download error the coroutine logs and stops, so no file is written and no install
        // starts.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("APK DOWNLOAD ERROR:" + url + "," + www.error);
            yield break;
        }

        // Replaces any earlier file of the same name.
        File.WriteAllBytes(path, www.bytes);
        Debug.Log("INSTALL APK:" + path);
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("installApk", path);
            }
        }
    }
}
