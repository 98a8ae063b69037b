using UnityEngine;

/// <summary>
/// Share through the UMeng share panel (SdkMgr.Share): a screenshot and a text to the listed
/// platforms, as SDK.ShareToPlatform does.
/// </summary>
public class SdkShare
{
    private string YouMengAppkey = "<UMENG_APP_KEY>";
    private string WechatAppId = "<WECHAT_APP_ID>";
    private string QQAppID = "<QQ_APP_ID>";
    private string QQAppkey = "<QQ_APP_KEY>";
    private string ShareText = "测试分享内容";
    private string TargetUrl = "http://share.example/";

    public SdkShare()
    {
        Social.SetAppKey(YouMengAppkey);
    }

    /// <summary>
    /// A null text shares the default text; a null callback only logs the result.
    /// </summary>
    public void OpenSharePnl(string str_text, Social.ShareDelegate callBack)
    {
        Platform[] platforms = new Platform[]{
            Platform.QQ,
            Platform.WEIXIN,
            Platform.SINA,
            Platform.WEIXIN_CIRCLE,
            Platform.QZONE,
            Platform.TENCENT_WEIBO
        };

        Social.SetQQAppIdAndAppKey(QQAppID, QQAppkey);
        Social.SetWechatAppId(WechatAppId);
        Social.SetTargetUrl(TargetUrl);

        if (callBack == null)
        {
            callBack = delegate(Platform platform, int stCode, string errorMsg)
            {
                if (stCode == 200)
                {
                    Debug.Log("分享成功");
                }
                else
                {
                    Debug.Log("分享失败" + errorMsg);
                }
            };
        }
        Application.CaptureScreenshot("Sceenshot.png");//截图
        Social.OpenShareWithImagePath(platforms, str_text ?? ShareText, Application.persistentDataPath + "/Sceenshot.png", callBack);
    }
}
