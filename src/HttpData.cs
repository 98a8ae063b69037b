/*
 * Talks to the rank server over HTTP from one persistent GameObject. Each public method starts a
 * coroutine that sends a request built on url, waits for the reply, and on error logs and stops;
 * otherwise it parses the plain-text reply into DataManager.instance.dataAI. GetServerTime stores
 * the clock offset and then calls GetHttpPlayerRank, so the score upload comes after the time
 * sync. The rank-list coroutine also tells RankListPanel, when one exists, whether it is
 * connecting, failed or succeeded, and has it rebuild the matching list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜联网：上传分数、星星，取得排行榜和服务器时间。
/// The rank server answers plain text: GetPlayerRank "scoreRank,starRank"; GetScore/GetStar one
/// row a line, "uid\trank\tuname\tscore(star)"; GetServerTime the server's seconds since 1970.
/// url comes from the setting RANK_SERVER_URL (default this machine).
/// </summary>
public class HttpData : MonoBehaviour
{
    /// <summary>
    /// Created on first GetInstance call; every later call returns the same component.
    /// </summary>
    private static HttpData m_instance = null;

    /// <summary>
    /// The initializer runs when the component is added, so the environment is read at that moment.
    /// </summary>
    public string url = GetDefaultUrl();
    // 已连上服务器（登录奖励需要）
    public bool isLoginSuccess = false;

    public static HttpData GetInstance()
    {
        if (m_instance == null)
        {
            GameObject go = new GameObject("HttpData");
            // Coroutines live on this component, so keeping its object across scene loads keeps
            // requests in flight alive.
            DontDestroyOnLoad(go);
            m_instance = go.AddComponent<HttpData>();
        }
        return m_instance;
    }

    private static string GetDefaultUrl()
    {
        // When the variable is unset or empty, the local address below is used.
        string str_url = Environment.GetEnvironmentVariable("RANK_SERVER_URL");
        if (string.IsNullOrEmpty(str_url))
        {
            str_url = "http://127.0.0.1:18760";
        }
        return str_url;
    }

    public string UrlEncode(string str)
    {
        // Null becomes an empty string; reserved characters are percent-encoded, e.g. "a b&c"
        // becomes "a%20b%26c".
        return Uri.EscapeDataString(str ?? string.Empty);
    }

    /// <summary>
    /// 上传最高分和星星数，取得玩家的名次
    /// </summary>
    public void GetHttpPlayerRank()
    {
        StartCoroutine(OnGetPlayerRank());
    }

    public void GetHttpScore()
    {
        StartCoroutine(OnGetRankList(false));
    }

    public void GetHttpStar()
    {
        StartCoroutine(OnGetRankList(true));
    }

    /// <summary>
    /// 取服务器时间，开启计时器，然后上传分数
    /// </summary>
    public void GetServerTime()
    {
        StartCoroutine(OnGetServerTime());
    }

    private IEnumerator OnGetPlayerRank()
    {
        DataAI data = DataManager.instance.dataAI;
        // topScore and star are integers, so they are appended without encoding.
        string str_url = url + "/GetPlayerRank?uuid=" + UrlEncode(PlayerServerData.Instance.uuid)
            + "&uname=" + UrlEncode(PlayerServerData.Instance.uname)
            + "&score=" + data.topScore + "&star=" + data.star;
        WWW www = new WWW(str_url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("HTTP:\t\t上传分数失败：" + www.error);
            yield break;
        }
        // The reply must be two integers joined by a comma; Trim drops a trailing newline, so
        // "12,40\n" gives scoreRank 12 and starRank 40.
        string[] ranks = www.text.Trim().Split(',');
        data.scoreRank = int.Parse(ranks[0]);
        data.starRank = int.Parse(ranks[1]);
    }

    private IEnumerator OnGetRankList(bool b_isStar)
    {
        // The panel may not be open, so every notification to it is guarded.
        if (RankListPanel.instance != null)
        {
            RankListPanel.instance.connectEvent((int)EConNetPage.inConnect);
        }
        WWW www = new WWW(url + (b_isStar ? "/GetStar" : "/GetScore"));
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("HTTP:\t\t获取排行榜失败：" + www.error);
            if (RankListPanel.instance != null)
            {
                RankListPanel.instance.connectEvent((int)EConNetPage.connectOff);
            }
            yield break;
        }

        // The old list is cleared only after a successful reply, so a failed request leaves the
        // previous list in place.
        DataAI data = DataManager.instance.dataAI;
        if (b_isStar)
        {
            data.StarRankList.Clear();
        }
        else
        {
            data.ScoreRankList.Clear();
        }
        // RemoveEmptyEntries drops the blank piece after a trailing newline, and TrimEnd handles
        // CRLF endings; "7\t1\tp1\t900" gives uid 7, rank 1, uname "p1", value 900.
        string[] lines = www.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in lines)
        {
            string[] cells = line.TrimEnd('\r').Split('\t');
            int n_uid = int.Parse(cells[0]);
            int n_rank = int.Parse(cells[1]);
            string str_uname = cells[2];
            int n_value = int.Parse(cells[3]);
            if (b_isStar)
            {
                data.StarRankList.Add(new StarRankInfo(n_uid, n_rank, str_uname, n_value));
            }
            else
            {
                data.ScoreRankList.Add(new ScoreRankInfo(n_uid, n_rank, str_uname, n_value));
            }
        }

        // Success is reported only after every line has parsed, so the panel builds from a
        // complete list.
        if (RankListPanel.instance != null)
        {
            RankListPanel.instance.connectEvent((int)EConNetPage.connectSuccess);
            if (b_isStar)
            {
                RankListPanel.instance.createStarList();
            }
            else
            {
                RankListPanel.instance.createScoreList();
            }
        }
    }

    private IEnumerator OnGetServerTime()
    {
        WWW www = new WWW(url + "/GetServerTime");
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("HTTP:\t\t获取服务器时间失败：" + www.error);
            yield break;
        }
        // The reply is the server's seconds since 1970 as one integer.
        long serverTime = long.Parse(www.text.Trim());
        long localTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        // Server minus local seconds: server 1000100 and local 1000000 gives 100, so local seconds
        // plus LerpNum equals the server's seconds.
        DataManager.instance.dataAI.LerpNum = serverTime - localTime;
        DataManager.instance.dataAI.isLerpTime = true;
        // Uploading the score is chained here so it runs only once the time request has succeeded.
        GetHttpPlayerRank();
    }
}
