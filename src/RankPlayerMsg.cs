/*
 * Shows the local player's own entry above the leaderboard, switching between star and score data,
 * and writes an edited name back into the cached rankings. updatePlayerMsg fills the labels from
 * DataManager and records which list is shown. onChangeEvent uses that record to pick the row to
 * refresh, then saves the data.
 */
using UnityEngine;

public class RankPlayerMsg : MonoBehaviour {
    private UILabel playerName;
    private UILabel rankNum;
    private UILabel topScore;
    private UILabel topScoreFont;
    private UISprite rankIco;
    /// <summary>
    /// Which list the summary shows; set by updatePlayerMsg and read by onChangeEvent.
    /// </summary>
    private bool starOn;

    void Start()
    {
        playerName = transform.Find("PlayerName").GetComponent<UILabel>();
        rankNum = transform.Find("RankNum").GetComponent<UILabel>();
        topScore = transform.Find("TopScore").GetComponent<UILabel>();
        topScoreFont = transform.Find("TopScoreFont").GetComponent<UILabel>();
        rankIco = transform.Find("RankIco").GetComponent<UISprite>();
        // Starts on the score view until a tab button calls updatePlayerMsg again.
        updatePlayerMsg(false);
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void updatePlayerMsg(bool isStarMsg)
    {
        playerName.text = DataManager.instance.dataAI.name;
        if(isStarMsg)
        {
            starOn = true;
            topScoreFont.text = "星数： ";
            int n_rank = DataManager.instance.dataAI.starRank;
            topScore.text = DataManager.instance.dataAI.star.ToString();
            // Ranks here are one-based. Ranks 1 to 3 show the medal icons rank1 to rank3 instead
            // of a number; any other value, including 0, shows the number in rankNum.
            switch(n_rank)
            {
                case 1:
                    rankNum.gameObject.SetActive(false);
                    rankIco.gameObject.SetActive(true);
                    rankIco.spriteName = "rank1";
                    break;
                case 2:
                    rankNum.gameObject.SetActive(false);
                    rankIco.gameObject.SetActive(true);
                    rankIco.spriteName = "rank2";
                    break;
                case 3:
                    rankNum.gameObject.SetActive(false);
                    rankIco.gameObject.SetActive(true);
                    rankIco.spriteName = "rank3";
                    break;
                default:
                    rankNum.gameObject.SetActive(true);
                    rankIco.gameObject.SetActive(false);
                    rankNum.text = n_rank.ToString();
                    break;
            }

        }
        else
        {
            starOn = false;
            topScoreFont.text = "分数： ";
            int n_rank = DataManager.instance.dataAI.scoreRank;
            topScore.text = DataManager.instance.dataAI.topScore.ToString();
            // Uses the same display rule as the star branch, applied to the score rank.
            switch (n_rank)
            {
                case 1:
                    rankNum.gameObject.SetActive(false);
                    rankIco.gameObject.SetActive(true);
                    rankIco.spriteName = "rank1";
                    break;
                case 2:
                    rankNum.gameObject.SetActive(false);
                    rankIco.gameObject.SetActive(true);
                    rankIco.spriteName = "rank2";
                    break;
                case 3:
                    rankNum.gameObject.SetActive(false);
                    rankIco.gameObject.SetActive(true);
                    rankIco.spriteName = "rank3";
                    break;
                default:
                    rankNum.gameObject.SetActive(true);
                    rankIco.gameObject.SetActive(false);
                    rankNum.text = n_rank.ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// 储存玩家名字至本地存储
    /// </summary>
    public void onChangeEvent()
    {
        //用于玩家自己的玩家名字界面更改 储存玩家名字
        Sound.getInstance().Play("voice_click");
        // Copies the label text into the stored name before it is written into the ranking
        // entries.
        DataManager.instance.dataAI.name = playerName.text;
        if(starOn)
        {
            // The stored rank is one-based, so rank 5 maps to index 4, entry StarRankList[4] and
            // the row object RankSprite4. Only ranks inside the cached top 30 are changed.
            int n_i = DataManager.instance.dataAI.starRank - 1;
            if(n_i < 30)
            {
                DataManager.instance.dataAI.StarRankList[n_i].uname = DataManager.instance.dataAI.name;
                // The player's entry in the other list is renamed too when that rank is also
                // within 30. Only the visible board's row is redrawn.
                if(DataManager.instance.dataAI.scoreRank <= 30)
                    DataManager.instance.dataAI.ScoreRankList[DataManager.instance.dataAI.scoreRank - 1].uname = DataManager.instance.dataAI.name;
                // Finds the row by the name assigned in RankListPanel.createRankSprite and redraws
                // it from the updated data.
                RankSprite rs = UnityEngine.GameObject.Find("StarView/StarGrid/RankSprite" + n_i).GetComponent<RankSprite>();
                rs.updateMsg();
            }
        }
        else
        {
            // Mirrors the star branch for the score board.
            int n_i = DataManager.instance.dataAI.scoreRank - 1;
            if(n_i < 30)
            {
                if(DataManager.instance.dataAI.starRank <= 30)
                    DataManager.instance.dataAI.StarRankList[DataManager.instance.dataAI.starRank - 1].uname = DataManager.instance.dataAI.name;
                DataManager.instance.dataAI.ScoreRankList[n_i].uname = DataManager.instance.dataAI.name;
                RankSprite rs = UnityEngine.GameObject.Find("ScoreView/ScoreGrid/RankSprite" + n_i).GetComponent<RankSprite>();
                rs.updateMsg();
            }
        }

        // Saves the name whether or not any ranking entry changed.
        DataManager.instance.SaveData();
    }
}
