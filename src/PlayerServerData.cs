using System.Collections;
using UnityEngine;

/// <summary>
/// The player on the rank server: the device id (uuid) and the player's name (uname). GetInfo
/// logs in with them and stores the uid the server gives.
/// </summary>
public class PlayerServerData
{
    private static PlayerServerData m_instance = null;

    public static PlayerServerData Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PlayerServerData();
            }
            return m_instance;
        }
    }

    public string uuid
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public string uname
    {
        get { return DataManager.instance.dataAI.name; }
    }

    /// <summary>
    /// The server answers the player's uid as text.
    /// </summary>
    public IEnumerator GetInfo(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("HTTP:\t\t登录失败：" + www.error);
            yield break;
        }
        DataManager.instance.dataAI.uid = int.Parse(www.text.Trim());
        HttpData.GetInstance().isLoginSuccess = true;
    }
}
