// Stand-in for the UMeng social share plugin (Social, Platform): no share service here; the settings are kept and a share answers that nothing was shared.
using UnityEngine;

public enum Platform
{
	QQ,
	WEIXIN,
	SINA,
	WEIXIN_CIRCLE,
	QZONE,
	TENCENT_WEIBO
}

// Global, so that it wins over UnityEngine.Social in files that import UnityEngine.
public static class Social
{
	/// <summary>stCode 200 means shared.</summary>
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public static string AppKey;
	public static string QQAppId;
	public static string QQAppKey;
	public static string WechatAppId;
	public static string TargetUrl;

	public static void SetAppKey(string appKey) { AppKey = appKey; }

	public static void SetQQAppIdAndAppKey(string appId, string appKey)
	{
		QQAppId = appId;
		QQAppKey = appKey;
	}

	public static void SetWechatAppId(string appId) { WechatAppId = appId; }

	public static void SetTargetUrl(string url) { TargetUrl = url; }

	public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
	{
		Debug.Log("UMeng share: no share service, nothing shared: " + text + " " + imagePath);
		if (callback != null)
		{
			callback(platforms != null && platforms.Length > 0 ? platforms[0] : Platform.QQ, -1, "no share service");
		}
	}
}
