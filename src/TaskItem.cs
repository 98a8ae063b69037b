/*
 * Shows one daily quest row for index achID and lets the player claim its reward. Start caches the
 * widgets, reads the quest config for the title and description, and applies the visual state from
 * the quest's state. It then sets the reward icon and amount from two parallel arrays indexed by
 * achID. Claiming sets the state to 2, redraws the row, credits stars, diamonds or the third
 * reward kind, saves, and refreshes the TaskPanel and MoneyPanel counters.
 */
using UnityEngine;


public class TaskItem : MonoBehaviour
{
    /// <summary>
    /// Index into DayQuestManager's dayQuestList and into the reward arrays; those arrays hold six
    /// entries, so only 0 to 5 can be used.
    /// </summary>
    public int achID;

    int achState;//0:未达成；1:达成；2：已经领取；

    UISprite background;
    UILabel labTitle;
    UILabel labTitleGot;
    UILabel labExp;
    UISprite sprIcon;
    UIButton btnGet;
    string finBG1 = "frame_unFinish";
    string finBG2 = "frame_onFinish";
    string finBG3 = "frame_receive";

    string labelBg1 = "labelFrame_unFinish";
    string labelBg2 = "labelFrame_onFinish";
    string labelBg3 = "labelFrame_receive";

    string icon1 = "unfinishTaskIco";
    string icon2 = "finishTaskIco";
    string icon3 = "gotTaskIco";

    UILabel btn_diamond;
    UISprite btn_diamondType;

    UISprite awardSprite;//奖励图标；
    UILabel award_diamond;

    UISprite sprHaveGetted;//已经领取显示的label；
    UISprite labelBg;
    UISprite labelBgGot;

    UISprite currType_spr
    {
        get;
        set;
    }//当前奖励的图标类型，按照1-3钻石；4-6：星星；7-9：基因的方式，这里是任务的图片图标类型；

    Schemas.DayQuestConfigDayQusetAttrDay_quest achData;
	// Use this for initialization
	void Start () 
    {
        background = transform.GetComponent<UISprite>();
        labTitle = transform.Find("LabTitle").GetComponent<UILabel>();
        labTitleGot = transform.FindChild("LabTitleGot").GetComponent<UILabel>();
        labExp = transform.Find("LabExp").GetComponent<UILabel>();

        btn_diamondType = transform.FindChild("BtnGet/SprDiamond/ItemIcon").GetComponent<UISprite>();
        btn_diamond = transform.FindChild("BtnGet/SprDiamond/LabCount").GetComponent<UILabel>();

        award_diamond = transform.Find("AwardSprite/LabCount").GetComponent<UILabel>();

        sprIcon = transform.Find("SprIcon").GetComponent<UISprite>();
        btnGet = transform.Find("BtnGet").GetComponent<UIButton>();
        awardSprite = transform.Find("AwardSprite").GetComponent<UISprite>();
        sprHaveGetted = transform.Find("SprHaveGetted").GetComponent<UISprite>();
        labelBg = transform.Find("LabelBg").GetComponent<UISprite>();
        labelBgGot = transform.Find("LabelBgGot").GetComponent<UISprite>();
        currType_spr = transform.Find("AwardSprite/ItemIcon").GetComponent<UISprite>();
       

        EventDelegate.Add(btnGet.onClick, BtnGetEvent);
        Debug.Log("count"+DayQuestManager.GetInstance().dayQuestList.Count.ToString());
        // The list indexer throws if achID is not a valid index into dayQuestList.
        achData = DayQuestManager.GetInstance().dayQuestList[achID].xmlConfigData;
        labTitle.text = achData.name;
        labTitleGot.text = achData.name;
        labExp.text = achData.explain;
        updateAchMsg();
        // initConfig must run before the reward arrays are read on the next lines; updateAchMsg
        // above does not use them.
        initConfig();
        currType_spr.spriteName = rewardSpr_strs[achID];

        btn_diamondType.spriteName = rewardSpr_strs[achID];
        // This is the same widget as currType_spr, so it repeats the assignment above.
        transform.Find("AwardSprite/ItemIcon").GetComponent<UISprite>().spriteName = rewardSpr_strs[achID];
        award_diamond.text = rewardSpr_is[achID].ToString();
        btn_diamond.text = rewardSpr_is[achID].ToString();

        
	}


    /// <summary>
    /// 初始化每日任务奖励配置；
    /// </summary>
    string [] rewardSpr_strs;
    /// <summary>
    /// Paired by index with rewardSpr_strs: entry i gives the amount for quest i's reward icon.
    /// Index 0 gives 2000 stars and index 2 gives 1 diamond.
    /// </summary>
    int [] rewardSpr_is;

    void initConfig()
    {
        rewardSpr_strs = new string[]{ "icoStar", "icoStar", "icoDiamond", "icoDiamond", "icoDiamond","icoNaezhi"};
        rewardSpr_is = new int[]{ 2000,3000, 1, 2, 2, 5 };
    }

    void updateAchMsg()
    {
        achState = DayQuestManager.GetInstance().dayQuestList[achID].state;
        Debug.Log("achState:" + achState);

        // Any state other than 0, 1 or 2 leaves the widgets as the prefab set them.
        switch (achState)
        {
            case 0:
                Task_UnFinish();
                break;
            case 1:
                Task_Finish();
                break;
            case 2:
                Task_GotItem();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 未完成；
    /// </summary>
    void Task_UnFinish()
    {
        sprIcon.spriteName = icon1;
        background.spriteName = finBG1;
        labelBg.spriteName = labelBg1;
        awardSprite.gameObject.SetActive(true);
        // The claim button shows only in the finished state; an unfinished row shows the reward
        // preview instead.
        btnGet.gameObject.SetActive(false);
        sprHaveGetted.gameObject.SetActive(false);
        labTitleGot.gameObject.SetActive(false);
        labelBgGot.gameObject.SetActive(false);
        labExp.color = new Color(255f, 255f, 255f, 255f);
    }

    /// <summary>
    /// 完成；
    /// </summary>
    void Task_Finish()
    {
        sprIcon.spriteName = icon2;
        background.spriteName = finBG2;
        labelBg.spriteName = labelBg2;
        awardSprite.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(true);
        sprHaveGetted.gameObject.SetActive(false);
        labTitleGot.gameObject.SetActive(false);
        labelBgGot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 已经领取；
    /// </summary>
    void Task_GotItem()
    {
        sprIcon.spriteName = icon3;
        background.spriteName = finBG3;
        labelBg.spriteName = labelBg3;
        awardSprite.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);
        sprHaveGetted.gameObject.SetActive(true);
        // Only this state hides the plain title, the description and the label frame in favour of
        // the claimed versions. The other two states never show them again, so a row that reaches
        // this state keeps that look.
        labTitle.gameObject.SetActive(false);
        labTitleGot.gameObject.SetActive(true);
        labExp.gameObject.SetActive(false);
        labelBg.gameObject.SetActive(false);
        labelBgGot.gameObject.SetActive(true);
    }

    /// <summary>
    /// 获取按钮回调事件；
    /// </summary>
    void BtnGetEvent()
    {
        // The state is set to claimed and taskFinishedNum is lowered before the redraw, so the
        // claim button is hidden right away.
        DayQuestManager.GetInstance().dayQuestList[achID].state = 2;
        DataManager.instance.dataAI.taskFinishedNum--;
        updateAchMsg();

        //jiang li
        switch (rewardSpr_strs[achID])
        {
            case "icoStar":
                DataManager.instance.dataAI.star += rewardSpr_is[achID];
                DataEyeSDK.instance.gainStar("完成任务获得星星",rewardSpr_is[achID]);
                break;
            case "icoDiamond":
                DataManager.instance.dataAI.diamond += rewardSpr_is[achID];
                DataEyeSDK.instance.gainDiamond("完成任务获得钻石", rewardSpr_is[achID]);
                break;
            case "icoNaezhi":
                DataManager.instance.dataAI.NE += rewardSpr_is[achID];
                break;
            default:
                break;
        }
        DataManager.instance.SaveData();
        //任务达成数量更新；
        TaskPanel.instance.UpdateFinishCountShow();
        MoneyPanel.UpdateCurrentShow();
        Sound.getInstance().Play("voice_quest", 1f, false, true);
    }

}
