/*
 * Tracks which days of a consecutive-login award cycle have been claimed, using the login award
 * list stored on DataManager's dataAI. The singleton's constructor seeds that list with one
 * unflagged entry per configured award, unless a save file was read and the list already has
 * entries. LoginDay counts the flagged entries and clears every flag once the whole cycle is
 * flagged.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginAwardManager{

    public List<LoginXmlConfigData> loginAwardList;
    static LoginAwardManager instance;

    LoginAwardManager()
    {
        Init();
    }

    public static LoginAwardManager GetInstance()
    {
        if (instance == null)
        {
            instance = new LoginAwardManager();
        }
        return instance;
    }

    protected void Init()
    {
        // This shares the list object with dataAI, so entries added below appear there too.
        loginAwardList = DataManager.instance.dataAI.loginAwardList;
        if (loginAwardList.Count > 0 && GameDataManager.getInstance().IsJson)
        {
            return;
        }
        int length = LoginAwardConfig.GetAll().Length;
        for (int i = 0; i < length; i++)
        {
            LoginXmlConfigData data = new LoginXmlConfigData();
            data.islogined = false;
            loginAwardList.Add(data);
        }
    }

    /// <summary>
    /// 连续登陆的天数
    /// 今天是第几天，表示连续登陆了几天
    /// </summary>
    /// <returns></returns>
    public int LoginDay()
    {
        LoginXmlConfigData[] awards = DataManager.instance.dataAI.loginAwardList.ToArray();
        LoginXmlConfigData[] loggedIn = System.Array.FindAll(awards,  delegate(LoginXmlConfigData award) {
                    bool islogin = true;
                    return award.islogined == islogin;
        });
        // Once every day is flagged, the cycle restarts: seven flagged entries out of seven are
        // all cleared, so the result is 0. An empty list also passes this check but has nothing to
        // clear.
        if (loggedIn.Length >= awards.Length)
        {
            for (int i = 0; i < awards.Length; i++)
            {
                DataManager.instance.dataAI.loginAwardList[i].islogined = false;
                DataManager.instance.dataAI.loginAwardList[i].received = false;
            }
        }

        // awards holds references to the same entries, so this recount sees the reset above. The
        // result ranges from 0 to Count - 1, or is 0 when the list is empty.
        loggedIn = System.Array.FindAll(awards, delegate(LoginXmlConfigData award)
         {
             bool islogin = true;
             return award.islogined == islogin;
         });
        return loggedIn.Length;
    }
}

/// <summary>
/// 登陆奖励的关联数值类，用于存储是否登陆的数值
/// </summary>
public class LoginXmlConfigData
{
    /// <summary>
    /// 是否登陆过
    /// </summary>
    public bool islogined;
    public bool received;
    public Schemas.LoginAwardConfigLoginAwardAttr loginAwardConfigData;

    public LoginXmlConfigData()
    {
      
    }
}
