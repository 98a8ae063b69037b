using System;
using UnityEngine;

/// <summary>
/// SDK manager on the MainScene object "SdkMgr". It asks the Java side for the channel, creates the
/// carrier pay (Pay) and the share object for it, and receives what the Java side sends back
/// through UnitySendMessage("SdkMgr", method, arg). Once the pay type is known the scene starts,
/// because the config tables loaded there depend on it.
/// </summary>
public class SdkMgr : MonoBehaviour
{
    // 运营商计费类型
    public enum MbType
    {
        Dev,
        Mobile,
        CMGC,
        Unicom,
        Telecom,
        ZhenQu,
        TaldeLia,
        Nont
    }

    // 发行渠道
    public enum ChannelType
    {
        QiKu,
        KuGou,
        Nont
    }

    public const string ObjectName = "SdkMgr";

    // 无SDK测试包：支付直接成功（正式包为false）
    public static bool IsNoSdkTest = false;

    public static ChannelType enChannelType = ChannelType.Nont;

    public PayBase Pay;
    public SDK Share;

    private static SdkMgr m_mgr = null;
    private CallBackEventHandler m_exitCallBack;

    public static SdkMgr GetMgr()
    {
        if (m_mgr == null)
        {
            GameObject go = GameObject.Find(ObjectName);
            if (go == null)
            {
                go = new GameObject(ObjectName);
            }
            SdkMgr mgr = go.GetComponent<SdkMgr>();
            if (mgr == null)
            {
                mgr = go.AddComponent<SdkMgr>();
            }
            if (m_mgr != mgr)
            {
                mgr.InitSdk();
            }
        }
        return m_mgr;
    }

    void Awake()
    {
        if (m_mgr != this)
        {
            InitSdk();
        }
    }

    void Start()
    {
        // SDK初始化完成，开始场景
        if (SceneControl.Instance != null)
        {
            SceneControl.Instance.OnSceneStart();
        }
    }

    /// <summary>
    /// The channel id answered by the Java side is "PayType" or "PayType_Channel", for example
    /// "Mobile" or "Mobile_QiKu". An unknown pay type gets the plain PayBase (Nont).
    /// </summary>
    private void InitSdk()
    {
        m_mgr = this;
        string str_channelId = GetChannleIdFromJava();
        string[] strs = (str_channelId ?? string.Empty).Split('_');

        MbType en_payType = MbType.Nont;
        if (Enum.IsDefined(typeof(MbType), strs[0]))
        {
            en_payType = (MbType)Enum.Parse(typeof(MbType), strs[0]);
        }
        enChannelType = ChannelType.Nont;
        if (strs.Length > 1 && Enum.IsDefined(typeof(ChannelType), strs[1]))
        {
            enChannelType = (ChannelType)Enum.Parse(typeof(ChannelType), strs[1]);
        }

        switch (en_payType)
        {
            case MbType.Mobile:
                Pay = new MobilePay();
                break;
            default:
                Pay = new PayBase();
                break;
        }
        Pay.Init();

        // 开发包没有分享
        if (en_payType != MbType.Dev)
        {
            Share = gameObject.AddComponent<SDK>();
        }
        Debug.Log("SDK:\t\t渠道：" + str_channelId + " 计费：" + Pay.GetPayType());
    }

    private string GetChannleIdFromJava()
    {
        string result = null;
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                result = joActivity.Call<string>("GetXXChannleId");
            }
        }
        return result;
    }

    private void CallJava(string str_method, params object[] args)
    {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call(str_method, args);
            }
        }
    }

    /// <summary>
    /// The SDK's exit dialog decides; onTrueExit runs when the Java side answers ExitGame.
    /// </summary>
    public void Exit(CallBackEventHandler onTrueExit)
    {
        m_exitCallBack = onTrueExit;
        CallJava("Exit");
    }

    public void MoreGame()
    {
        CallJava("MoreGame");
    }

    public void OnLoginQiKu()
    {
        CallJava("LoginQiKu");
    }

    // 酷狗渠道：上报当前角色
    public void OnUpdateKuGouRold(string roleName)
    {
        if (enChannelType == ChannelType.KuGou)
        {
            CallJava("UpdateKuGouRole", roleName);
        }
    }

    #region Java回调 (UnitySendMessage)
    private void PaySuccess(string buc)
    {
        Pay.PaySuccess(buc);
    }

    private void PayFailed(string buc)
    {
        Debug.Log("PAY:\t\t支付失败：" + buc);
        Pay.PayFailed(buc);
    }

    private void ExitGame(string str_value)
    {
        if (m_exitCallBack != null)
        {
            m_exitCallBack();
        }
    }

    private void LoginQiKuSuccess(string str_value)
    {
        if (CharacterListPanel.instance != null)
        {
            CharacterListPanel.instance.OnSuccessLogin360();
        }
    }
    #endregion
}
