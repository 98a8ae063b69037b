/*
 * Base for the pay channels: holds the table from purchase key to billing code, the single success
 * callback and the channel type. Subclasses fill bucDic and override Pay. On success, PaySuccess
 * runs the stored callback, then the achievement and main-task checks, then saves game data.
 * GetIsOpen asks the Android activity which feature ids are enabled and treats the feature as open
 * when no answer comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class PayBase
{
    #region 计费点相关
    protected Dictionary<string, string> bucDic;
    #endregion
    protected SdkMgr.MbType m_type = SdkMgr.MbType.Nont;
    public event CallBackEventHandler PayCallBack;

    public PayBase()
    {
        bucDic = new Dictionary<string, string>();
    }

	#region 公共方法
	
    public virtual void Init()
    {
    }

    public SdkMgr.MbType GetPayType()
    {
        return this.m_type;
    }

    protected virtual void SetCallBack(CallBackEventHandler pay)
    {
        // Assignment replaces any earlier handler, so only the callback from the latest Pay runs.
        PayCallBack = pay;
    }

    public virtual void PaySuccess(string buc)
    {
        if (PayCallBack != null)
        {
            PayCallBack();
        }

        //最近登陆界面成就系统弹框
        AchieveManager.instance.JudgeUIAchieveComplete();

        MainTaskManager.GetInstance().JudgeUIComplete();

        //存档
        DataManager.instance.SaveData();
    }

    public virtual void PayFailed(string buc)
    {
        // Puts game time back to normal speed.
        Time.timeScale = 1;
    }

    public virtual void Pay(string type,bool update,int id, float money, CallBackEventHandler callBack, string bucAlias="")
    {
        // In test mode the purchase succeeds at once, without PaySuccess; outside test mode this
        // base version does nothing.
        if (SdkMgr.IsNoSdkTest)
        {
            if (callBack != null)
            {
                callBack();
            }
            return;
        }
    }
	#endregion

	#region 私有方法
	public static string SetKey(string type, bool update, int id, float money)
	{
        var strBuilder = new StringBuilder();
        strBuilder.Append(type).Append("_");
        if (update)
        {
            strBuilder.Append(1).Append("_");
        }
        else
        {
            strBuilder.Append(0).Append("_");
        }
        // Example: ("package", false, 8, 10) gives package_0_8_10. money goes through
        // Append(float), which uses the current culture, and that culture decides how 0.1 is
        // written.
        strBuilder.Append(id).Append("_").Append(money);
        return strBuilder.ToString();
    }
	
	protected virtual string GetValue(string type,bool update,int id, float money)
	{
        string key = PayBase.SetKey(type, update, id, money);
		if (!this.bucDic.ContainsKey (key))
		{
			Debug.LogError("PAY:\t\t不包含指定的付费键：" + key);
		}else{
            return this.bucDic[key];
		}
        return string.Empty;
	}
	#endregion



    #region  返回游戏中需要关闭的功能ID们
    public virtual Dictionary<int, bool> GetIsOpenDic(string str_ids)
    {
        Dictionary<int, bool> dic_list = new Dictionary<int,bool>();
        return dic_list;
    }

    public virtual bool GetIsOpen(string str_id)
    {
        // 默认值（不判定，统一返回为true）
        bool b_open = true;
        // 从具体SDK里面获取
        string str_open = GetIsOpenFromJava(str_id);
        // With no reply, the id counts as open. Otherwise it is open only if the reply contains
        // the id as a substring: id 23 in the reply 21,23 is open.
        if (str_open != null)
        {
            if (str_open.Contains(str_id))
            {
                b_open = true;
            }
            else
            {
                b_open = false;
            }
        }
        return b_open;
    }

    // 从具体SDK里面获取
    protected virtual string GetIsOpenFromJava(string str_id)
    {
        string result = null;
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                result = joActivity.Call<string>("GetXxWanOpenId", str_id);
            }
        }
        return result;
    }
    #endregion

    //电信-游戏渠道id
    public virtual string GetChannleIdFromJava()
    {
        return "not_channleId";
    }
}
