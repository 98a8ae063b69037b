/*
 * Unzips a file from the app's assets through the Android activity and relays progress back to a
 * C# listener. UnzipAtAssets first makes sure a GameObject named AndroidZipper carries this
 * component and stores the caller's listener on it, then asks the activity to unzip. Progress
 * comes back as comma-separated text in UnzipProgress, which parses it and forwards it to the
 * stored listener.
 */
using System.Globalization;
using UnityEngine;

public class AndroidZipper : MonoBehaviour {

    private static AndroidZipper zipper;

    public delegate void UnzipListener(float progress, int decompressionSize, int totalSize);

    private UnzipListener unzipProgress;

	public AndroidZipper() {}

    static private void Init()
    {
        // Reuses an existing object or component before creating one, so repeated calls share one
        // static instance.
        if(zipper == null) {
            GameObject obj = GameObject.Find("AndroidZipper");
            if (obj == null)
            {
                obj = new GameObject("AndroidZipper");
                zipper = obj.AddComponent<AndroidZipper>();
            }
            else
            {
                zipper = obj.GetComponent<AndroidZipper>();
                if (zipper == null)
                {
                    zipper = obj.AddComponent<AndroidZipper>();
                }
            }
        }
    }

    public static void UnzipAtAssets(string fileName, string destination, UnzipListener progress)
    {
        Init();
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The listener is set before the Java call so this job's progress reaches it; a
                // new call replaces any earlier listener.
                zipper.unzipProgress = progress;
                joActivity.Call("unZipAtAssets", fileName, destination);
            }
        }
    }

    private void UnzipProgress(string param)
    {
        Debug.Log("UnzipProgress:" + param);

        // Expects "progress,decompressedSize,totalSize". Fewer fields or non-numeric text throws,
        // and float.Parse uses the invariant culture.
        string[] result = param.Split(',');
        float progress = float.Parse(result[0], CultureInfo.InvariantCulture);
        int decompressionSize = int.Parse(result[1]);
        int totalSize = int.Parse(result[2]);

        if (unzipProgress != null)
        {
            unzipProgress(progress, decompressionSize, totalSize);
            // Once progress is exactly 1 the listener is dropped, so later reports are ignored
            // until UnzipAtAssets sets a new one.
            if(progress == 1f)
            {
                unzipProgress = null;
            }
        }
    }

}
