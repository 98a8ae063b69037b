/*
 * Drives a leaderboard panel with two tabs, a score ranking and a star ranking, whose rows are
 * built from ranking lists cached in DataManager. Start decides for each list whether to request
 * fresh data over HTTP or to build rows straight from the cache. connectEvent shows the request
 * outcome in the ConnectState overlay and, on success, refreshes the visible rows. Each row is a
 * RankSprite placed in the matching grid. The tab buttons switch the highlighted tab, refresh the
 * player's own summary, reset the scroll view and replay the rows' slide-in tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankListPanel : PanelBase {
    /// <summary>
    /// Static handle assigned in Awake; the most recently awakened panel replaces any earlier one.
    /// </summary>
    public static RankListPanel instance;
    private UIButton starBtn;
    private UIButton scoreBtn;
    private Transform m_tfItemGrid;
    private RankPlayerMsg playerMsg;
    private ConnectState connectState;

    private List<GameObject> scoreList = new List<GameObject>();
    private List<GameObject> starList = new List<GameObject>();
    /// <summary>
    /// Tracks which tab is shown so that connectEvent refreshes only that list's rows.
    /// </summary>
    private bool onStarList = false;
    /// <summary>
    /// Row height for the grids. It is derived from the Scale widget in createRankSprite and
    /// applied as UIGrid.cellHeight.
    /// </summary>
    private float scalePersen;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    IEnumerator Start ()
    {
        // Setup resumes one frame later. connectEvent and the tab handlers use the references
        // assigned below, so they must not run before this point.
        yield return 0;
        connectState = transform.Find("ConnectState").GetComponent<ConnectState>();
        //排行榜显示界面 按钮初始化
        starBtn = transform.Find("SprListBg/StarButton").GetComponent<UIButton>();
        scoreBtn = transform.Find("SprListBg/ScoreButton").GetComponent<UIButton>();
        EventDelegate.Add(starBtn.onClick, starOn);
        EventDelegate.Add(scoreBtn.onClick, scoreOn);
        playerMsg = transform.Find("SprListBg/PlayerSprite/PlayerRankSprite").GetComponent<RankPlayerMsg>();

        //更新数据
        string uname = HttpData.GetInstance().UrlEncode(PlayerServerData.Instance.uname);
        // The player name is URL-encoded so it can sit in the query string of the id request.
        StartCoroutine(PlayerServerData.Instance.GetInfo(HttpData.GetInstance().url + "/GetUid?uuid=" + PlayerServerData.Instance.uuid + "&uname=" + uname));
        // Two or fewer cached rows count as no usable cache, so a score request is sent and the
        // fetch time is stamped. A fuller cache is refetched only when its stamp falls on an
        // earlier calendar day; otherwise rows are built at once.
        if(DataManager.instance.dataAI.ScoreRankList.Count <= 2)
        {
            HttpData.GetInstance().GetHttpScore();
            DataManager.instance.dataAI.scoreTime = System.DateTime.Now;
        }
        else
        {
            if(DataManager.instance.dataAI.scoreTime.Date != System.DateTime.Now.Date)
            {
                HttpData.GetInstance().GetHttpScore();
            }
            else
            {
                // This runs before any rows exist, so on this path it only hides the overlay. The
                // rows fill themselves in their own Start.
                connectEvent(2);
                createScoreList();
            }
        }

        // The same cache-or-fetch choice is made for the star list.
        if (DataManager.instance.dataAI.StarRankList.Count <= 2)
        { 
            HttpData.GetInstance().GetHttpStar();
            DataManager.instance.dataAI.starTime = System.DateTime.Now;
        }
        else
        {
            if (DataManager.instance.dataAI.scoreTime.Date != System.DateTime.Now.Date)
            {
                HttpData.GetInstance().GetHttpStar();
            }
            else
            {
                connectEvent(2);
                createStarList();
            }
        }
    }

    /// <summary>
    /// 联网状态显示
    /// </summary>
    /// <param name="m_connectState">1：连接中 2：获取数据成功 -->联网成功 -1:获取数据失败 --> 联网失败</param>
    public void connectEvent(int m_connectState)
    {
        switch(m_connectState) {
            case (int)EConNetPage.inConnect:
                connectState.gameObject.SetActive(true);
                connectState.updateConnectState((int)EConNetPage.inConnect);
            break;

            // Success redraws every row of the visible tab from DataManager, then hides the
            // overlay.
            case (int)EConNetPage.connectSuccess:
                
                //获取界面信息
                if(onStarList) {
                    for(int i = 0; i < starList.Count; i++) {
                        starList[i].GetComponent<RankSprite>().updateMsg();
                    }
                }
                else {
                    for(int i = 0; i < scoreList.Count; i++){
                        scoreList[i].GetComponent<RankSprite>().updateMsg();
                    }
                }
                
                connectState.gameObject.SetActive(false);
                Debug.Log("已更新到最新的排行榜信息");
            break;

            case (int)EConNetPage.connectOff:
                connectState.gameObject.SetActive(true);
                connectState.updateConnectState((int)EConNetPage.connectOff);
                Debug.Log("联网失败，无法获取排行榜信息");
            break;
        }
    }

    /// <summary>
    /// 积分榜按钮
    /// </summary>
    public void scoreOn()
    {
        Sound.getInstance().Play("voice_click");
        // Swaps the tab images, switches the player summary to scores, and sets onStarList so
        // later connectEvent refreshes target the score rows.
        starBtn.normalSprite = "btn_rankList_false";
        scoreBtn.normalSprite = "btn_rankList_true";
        playerMsg.updatePlayerMsg(false);
        onStarList = false;
        StartCoroutine(onFirstStart(false));
        rankSpriteAni(scoreList);
    }

    /// <summary>
    /// 星星榜按钮
    /// </summary>
    public void starOn()
    {
        Sound.getInstance().Play("voice_click");
        starBtn.normalSprite = "btn_rankList_true";
        scoreBtn.normalSprite = "btn_rankList_false";
        playerMsg.updatePlayerMsg(true);
        onStarList = true;
        StartCoroutine(onFirstStart(true));
        rankSpriteAni(starList);
    }

    /// <summary>
    /// Resets the chosen scroll view to its start position one frame after being started.
    /// </summary>
    IEnumerator onFirstStart(bool isStarList)
    {
        yield return 0;
        if(isStarList)
        {
            transform.Find("SprListBg/StarView").GetComponent<UIScrollView>().ResetPosition();
        }
        else
        {
            transform.Find("SprListBg/ScoreView").GetComponent<UIScrollView>().ResetPosition();
        }
        StopCoroutine("onFirstStart");
    }

    /// <summary>
    /// 创建积分列表
    /// </summary>
    public void createScoreList()
    {
        m_tfItemGrid = transform.Find("SprListBg/ScoreView/ScoreGrid").GetComponent<Transform>();

        for (int i = 0; i < DataManager.instance.dataAI.ScoreRankList.Count; i++)
        {
            createRankSprite(i,false);
        }
        // Applies the row height computed in createRankSprite, then enables the grid component.
        m_tfItemGrid.GetComponent<UIGrid>().cellHeight = scalePersen;
        m_tfItemGrid.GetComponent<UIGrid>().enabled = true;
        StartCoroutine(onFirstStart(false));
        rankSpriteAni(scoreList);
    }

    public void createStarList()
    {
        m_tfItemGrid = transform.Find("SprListBg/StarView/StarGrid").GetComponent<Transform>();

        for (int i = 0; i < DataManager.instance.dataAI.StarRankList.Count; i++)
        {
            createRankSprite(i,true);
        }
        m_tfItemGrid.GetComponent<UIGrid>().cellHeight = scalePersen;
        m_tfItemGrid.GetComponent<UIGrid>().enabled = true;
        StartCoroutine(onFirstStart(true));
        rankSpriteAni(starList);
    }

    /// <summary>
    /// Rows are named RankSprite plus the list index. RankPlayerMsg.onChangeEvent uses that name to
    /// find a row again.
    /// </summary>
    private void createRankSprite(int n_index, bool isStarList)
    {
        UISprite scale = transform.Find("Scale").GetComponent<UISprite>();

        GameObject go_item;
        string str_itemName = "RankSprite";
        ResourceHelper.Instantiate(str_itemName, "Panel/" + str_itemName, (string name, Object obj) =>
        {
            go_item = Instantiate(obj) as GameObject;
            go_item.transform.name = str_itemName + n_index;
            // After parenting, the object's world position and world scale are written back as its
            // local values.
            go_item.transform.parent = m_tfItemGrid;
            Vector3 v3_itemPosition = go_item.transform.position;
            go_item.transform.localPosition = v3_itemPosition;
            Vector3 v3_itemScale = go_item.transform.lossyScale;
            go_item.transform.localScale = v3_itemScale;
            // Width is |x|+z and height is |y|+w of the Scale widget's drawing rectangle. For y =
            // -44 and w = 44 the row is 88 high and scalePersen = 80*88/88 = 80, so rows are
            // spaced at 80/88 of their height.
            go_item.GetComponent<UISprite>().SetDimensions((int)(Mathf.Abs(scale.drawingDimensions.x) + scale.drawingDimensions.z), (int)(Mathf.Abs(scale.drawingDimensions.y) + scale.drawingDimensions.w));
            scalePersen = (80.0f*(Mathf.Abs(scale.drawingDimensions.y) + scale.drawingDimensions.w))/88.0f;
            //将脚本挂在物体上
            go_item.AddComponent<RankSprite>().rankID = n_index;
            go_item.GetComponent<RankSprite>().isStarList = isStarList;

            if(isStarList)
            {
                starList.Add(go_item);
            }
            else
            {
                scoreList.Add(go_item);
            }
        }, true, false);
        
    }

    /// <summary>
    /// 创建动画
    /// </summary>
    /// <param name="list"></param>
    private void rankSpriteAni(List<GameObject> list)
    {
        TweenPosition tp;
        foreach(GameObject go in list)
        {
            tp = go.transform.Find("RankItem").GetComponent<TweenPosition>();
            // Staggers the slide-in: row 0 takes 1 s and each later row 0.1 s longer, so row 5
            // takes 1.5 s.
            tp.duration = go.GetComponent<RankSprite>().rankID*0.1f+1;
            tp.ResetToBeginning();
            tp.PlayForward();
        }
    }

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
        deinitRankList();
    }

    private void deinitRankList()
    {
    }

    public void close()
    {
        // Deactivates this panel through UIManager, which identifies the panel by its object name.
        UIManager.getInstance().activePanel(transform.name, false);
    }
}
