/*
 * Renders one leaderboard row for a zero-based position in either the star list or the score list
 * held by DataManager. Label references are cached in Awake and the row fills itself in Start.
 * RankListPanel calls updateMsg again whenever fresh data arrives, and RankPlayerMsg calls it
 * after a name change.
 */
using UnityEngine;

public class RankSprite : MonoBehaviour {

    /// <summary>
    /// Zero-based list index, set by RankListPanel right after the component is added. It selects
    /// both the data entry and the medal case.
    /// </summary>
    public int rankID;
    public bool isStarList;
    private UILabel playerName;
    private UILabel rankNum;
    private UILabel topScore;
    private UILabel topScoreFont;
    private UISprite rankIco;

    void Awake()
    {
        playerName = transform.FindChild("RankItem/PlayerName").GetComponent<UILabel>();
        rankNum = transform.FindChild("RankItem/RankNum").GetComponent<UILabel>();
        topScore = transform.FindChild("RankItem/TopScore").GetComponent<UILabel>();
        topScoreFont = transform.FindChild("RankItem/TopScoreFont").GetComponent<UILabel>();
        rankIco = transform.FindChild("RankItem/RankIco").GetComponent<UISprite>();
    }

    void Start()
    {
        updateMsg();
    }

    public void updateMsg()
    {
        // Positions 0 to 2 get the medal icons rank1 to rank3, so position 0 is first place. Later
        // positions show the rank number text instead.
        switch(rankID)
        {
            case 0:
                rankNum.gameObject.SetActive(false);
                rankIco.gameObject.SetActive(true);
                rankIco.spriteName = "rank1";
                break;
            case 1:
                rankNum.gameObject.SetActive(false);
                rankIco.gameObject.SetActive(true);
                rankIco.spriteName = "rank2";
                break;
            case 2:
                rankNum.gameObject.SetActive(false);
                rankIco.gameObject.SetActive(true);
                rankIco.spriteName = "rank3";
                break;
            default:
                rankNum.gameObject.SetActive(true);
                rankIco.gameObject.SetActive(false);
                break;
        }
        if(isStarList)
        {
            // The displayed number comes from the entry's own rank field, not from rankID.
            if(rankNum.enabled)
                rankNum.text = DataManager.instance.dataAI.StarRankList[rankID].rank.ToString();
            topScoreFont.text = "最高星数: ";
            playerName.text = DataManager.instance.dataAI.StarRankList[rankID].uname;
            topScore.text = DataManager.instance.dataAI.StarRankList[rankID].star.ToString();
        }
        else
        {
            if(rankNum.enabled)
                rankNum.text = DataManager.instance.dataAI.ScoreRankList[rankID].rank.ToString();
            topScoreFont.text = "最高分数: ";
            playerName.text = DataManager.instance.dataAI.ScoreRankList[rankID].uname;
            topScore.text = DataManager.instance.dataAI.ScoreRankList[rankID].score.ToString();
        }
    }

}
