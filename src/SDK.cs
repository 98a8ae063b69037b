/*
 * Starts fixed-price carrier purchases through the Android activity and shares a screenshot to
 * social platforms. Each PayNN method reads the static ImsiInfo text and routes its price tier to
 * one of three pay calls. Each call sends the tier's code to the activity, and the third also
 * sends an item name. Separate Init methods set up each carrier's billing, and the finished and
 * failed handlers react to reports coming back. Sharing captures a screenshot, waits for the file
 * to be written, then opens the share panel with it.
 */
using System.Collections;
using UnityEngine;

public class SDK : MonoBehaviour
{
    /**************************** 移动的 ***************************/
    const string YDMMcode10 = "<MM_PAYCODE_10>";
    /// <summary>
    /// Codes for the first branch, sent by MMpay. As case labels in MMfinished they must all
    /// differ, or the switch does not compile.
    /// </summary>
    const string YDMMcode20 = "1";
    const string YDMMcode45 = "2";
    const string YDMMcode80 = "3";
    const string YDMMcode220 = "4";
    const string YDMMcode380 = "5";
    const string YDMMcode6 = "6";
    const string YDMMcode12 = "7";
    const string YDMMcode30 = "8";

    /**************************** 联通wo+ ***************************/
    const string WOcode10 = "<CARRIER_PAYCODE_10>";
    /// <summary>
    /// Codes for the second branch, sent by WoPay and matched in Wofinished.
    /// </summary>
    const string WOcode20 = "2";
    const string WOcode45 = "3";
    const string WOcode80 = "4";
    const string WOcode220 = "5";
    const string WOcode380 = "6";
    const string WOcode6 = "7";
    const string WOcode12 = "8";
    const string WOcode30 = "9";

    /**************************** 电信 ***************************/

    const string Dianxincode10 = "<CARRIER_PAYCODE_10>";
    /// <summary>
    /// Codes for the third branch. DXPay sends each one with the matching DianxincodeNNname, and
    /// DXfinished matches them.
    /// </summary>
    const string Dianxincode20 = "2";
    const string Dianxincode45 = "3";
    const string Dianxincode80 = "4";
    const string Dianxincode220 = "5";
    const string Dianxincode380 = "6";
    const string Dianxincode6 = "7";
    const string Dianxincode12 = "8";
    const string Dianxincode30 = "9";

    /**************************** 基础数据 ***************************/
    public static string ImsiInfo;//在MainScene中定义

    static SDK _instance = null;

    /// <summary>
    /// Example: when ImsiInfo equals the second string, Pay10 calls WoPay(WOcode10); with the third
    /// it calls DXPay(Dianxincode10, "几颗钻石"). The other PayNN methods differ only in their tier.
    /// </summary>
    public void Pay10() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode10); break; case "中国联通": WoPay(WOcode10); break; case "中国电信": DXPay(Dianxincode10, Dianxincode10name); break; } }
    public void Pay20() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode20); break; case "中国联通": WoPay(WOcode20); break; case "中国电信": DXPay(Dianxincode20, Dianxincode20name); break; } }
    public void Pay45() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode45); break; case "中国联通": WoPay(WOcode45); break; case "中国电信": DXPay(Dianxincode45, Dianxincode45name); break; } }
    public void Pay80() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode80); break; case "中国联通": WoPay(WOcode80); break; case "中国电信": DXPay(Dianxincode80, Dianxincode80name); break; } }
    public void Pay220() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode220); break; case "中国联通": WoPay(WOcode220); break; case "中国电信": DXPay(Dianxincode220, Dianxincode220name); break; } }
    public void Pay380() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode380); break; case "中国联通": WoPay(WOcode380); break; case "中国电信": DXPay(Dianxincode380, Dianxincode380name); break; } }
    public void Pay6() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode6); break; case "中国联通": WoPay(WOcode6); break; case "中国电信": DXPay(Dianxincode6, Dianxincode6name); break; } }
    public void Pay12() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode12); break; case "中国联通": WoPay(WOcode12); break; case "中国电信": DXPay(Dianxincode12, Dianxincode12name); break; } }
    public void Pay30() { switch (ImsiInfo) { case "中国移动": MMpay(YDMMcode30); break; case "中国联通": WoPay(WOcode30); break; case "中国电信": DXPay(Dianxincode30, Dianxincode30name); break; } }
    
    /// <summary>
    /// On first use, finds an SDK already in the scene or creates one on a new GameObject named
    /// SDK, then caches it in _instance.
    /// </summary>
    public static SDK Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SDK>();
                if (_instance == null)
                {
                    _instance = new GameObject("SDK").AddComponent<SDK>();
                }
            }
            return _instance;
        }
    }

    void Start()
    {
        // The app key reaches Social when this component starts, before any share panel can be
        // opened.
        Social.SetAppKey(YouMengAppkey);
    }

    private string YouMengAppkey = "<UMENG_APP_KEY>";
    private string WechatAppId = "<WECHAT_APP_ID>";
    private string QQAppID = "<QQ_APP_ID>";
    private string QQAppkey = "<QQ_APP_KEY>";
    private string ShareText = "测试分享内容";
    private string TargetUrl = "http://share.example/";
    private string YiDongMeiMeiAppID = "<MM_APP_ID>";
    private string YiDongMeiMeiAppkey = "<MM_APP_KEY>";

    /// <summary>
    /// Item names paired with the Dianxincode tiers in the PayNN methods and passed to DXPay as its
    /// second argument.
    /// </summary>
    private string Dianxincode10name = "几颗钻石";
    private string Dianxincode20name = "一小盒钻石";
    private string Dianxincode45name = "一堆钻石";
    private string Dianxincode80name = "一大箱钻石";
    private string Dianxincode220name = "一卡车钻石";
    private string Dianxincode380name = "一金库的钻石";
    private string Dianxincode6name = "哪鹅队长";
    private string Dianxincode12name = "哪鹅乔巴";
    private string Dianxincode30name = "哪鹅海盗";

    /// <summary>
    /// Starts as the text null and grows with each share: one success makes it null分享成功, and a
    /// later failure appends 分享失败 followed by the error text.
    /// </summary>
    string shareResult = "null";

    void SetImsiInfo(string imsi)
    {
        // Stores the value the PayNN methods route on.
        ImsiInfo = imsi;
        switch (imsi)
        {
            case "":
                break;
            default:
                break;
        }
    }

    public void InitYDMM()
    {
        // The log entry comes before the Java call, so it appears even if the call fails.
        Debug.Log("InitYDMM:");
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Passes the first branch's app id and key to the activity's Init method.
                joActivity.Call("Init", YiDongMeiMeiAppID,YiDongMeiMeiAppkey);
            }
        }
    }

    public void InitDianxin()
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("InitDX");
            }
        }
    }

    public void InitWO()
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("WoInit", 0);
            }
        }
    }

    public void MMpay(string paycode)//mm
    {
        Debug.Log("MMPay:" + paycode);
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only the code is passed; MMpay logs it first, so every attempt appears in the
                // log.
                joActivity.Call("order", paycode);
            }
        }
    }

    public void DXPay(string bieming, string name)//dx
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The first argument is a Dianxincode value and the second is its item name, in
                // that order.
                joActivity.Call("DianxinPay", bieming, name);
            }
        }
    }

    public void WoPay(string values)//wo
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("WoPay", values);
            }
        }
    }

    public void CleanSDKcache()
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("Clean");
            }
        }
    }

    //mm
    private void MMfinished(string paycode)
    {
        switch (paycode)
        {
            // Reporting YDMMcode10 credits 200 diamonds through MoneyPanel.
            case YDMMcode10:
                MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, 200);
                break;
            case YDMMcode20:
                break;
            case YDMMcode45:
                break;
            case YDMMcode80:
                break;
            case YDMMcode220:
                break;
            case YDMMcode380:
                break;
            case YDMMcode6:
                break;
            case YDMMcode12:
                break;
            case YDMMcode30:
                break;
            default:
                break;
        }
    }

    //dx
    private void DXfinished(string paycode)
    {
        switch (paycode)
        {
            case Dianxincode10:
                break;
            case Dianxincode20:
                break;
            case Dianxincode45:
                break;
            case Dianxincode80:
                break;
            case Dianxincode220:
                break;
            case Dianxincode380:
                break;
            case Dianxincode6:
                break;
            case Dianxincode12:
                break;
            case Dianxincode30:
                break;
            default:
                break;
        }
    }

    //Wo
    private void Wofinished(string paycode)
    {
        switch (paycode)
        {
            case WOcode10:
                break;
            case WOcode20:
                break;
            case WOcode45:
                break;
            case WOcode80:
                break;
            case WOcode220:
                break;
            case WOcode380:
                break;
            case WOcode6:
                break;
            case WOcode12:
                break;
            case WOcode30:
                break;
            default:
                break;
        }
    }

    private void Orderfailed(string failedInfo)
    {
        // Every failure opens the NoEnoughRMB panel; failedInfo is not inspected.
        UIManager.getInstance().activePanel("NoEnoughRMB", true, false, false, false);
    }

    /// <summary>
    /// The share SdkMgr hands out: the SDK's own text and answer, whatever the caller passes.
    /// </summary>
    public void OpenSharePnl(string text, Social.ShareDelegate callBack)
    {
        ShareToPlatform();
    }

    public void ShareToPlatform()
    {
        // The six targets offered in the share panel.
        Platform[] platforms = new Platform[]{
            Platform.QQ,
            Platform.WEIXIN,
            Platform.SINA,
            Platform.WEIXIN_CIRCLE,
            Platform.QZONE,
            Platform.TENCENT_WEIBO
                     };


        // The platform credentials and target link are set again on every share, just before the
        // panel opens.
        Social.SetQQAppIdAndAppKey(QQAppID, QQAppkey);
            Social.SetWechatAppId(WechatAppId);
            Social.SetTargetUrl(TargetUrl);

        Social.ShareDelegate shareDelegate = delegate(Platform platform, int stCode, string errorMsg)
        {
            // Status 200 means shared. Either outcome is only appended to shareResult.
            if (stCode == 200)
            {
                Debug.Log("分享成功");
                shareResult = shareResult + "分享成功";
            }
            else
            {
                shareResult = shareResult + "分享失败" + errorMsg;
            }
        };
        // CaptureScreenshot writes the file at the end of the frame, not during this call, and on
        // the device it lands under persistentDataPath. That is why the panel is opened from a
        // coroutine that reads from there.
        Application.CaptureScreenshot("Sceenshot.png");//截图  
        StartCoroutine(OpenShareAfterCapture(platforms, shareDelegate));
    }

    private IEnumerator OpenShareAfterCapture(Platform[] platforms, Social.ShareDelegate shareDelegate)
    {
        // Waits for the end of the frame in which the capture was requested, then one more frame,
        // so the file exists before its path reaches the share panel.
        yield return new WaitForEndOfFrame();
        yield return null;
        // This path must use the same file name, spelling included, as the capture in ShareToPlatform.
        Social.OpenShareWithImagePath(platforms, ShareText, Application.persistentDataPath + "/Sceenshot.png", shareDelegate);
    }
}   
