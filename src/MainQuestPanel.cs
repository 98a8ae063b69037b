/*
 * Shows the current main quest: its description, a progress bar and label, up to four reward
 * icons, and which of the Go and Get buttons appear. Awake caches the child transforms under bg.
 * Start picks the quest index and fills the UI from that entry of mainTaskList. Get claims the
 * reward through MainTaskManager and reruns Start to show the next quest. Go closes the panel and
 * opens the screen chosen by the quest's skip_type. Close restores CharacterListPanel when the
 * player came from another panel.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/MainQuestPanel")]
public class MainQuestPanel : PanelBase {

    private Transform bg_tran;
    private Transform diamond_tran;
    private Transform star_tran;
    private Transform m_tfHeart;
    private Transform m_tfNaE;
    private UIButton close_btn;
    private UIButton go_btn;
    private UIButton get_btn;

    private UILabel dec_lab;
    private UISlider progress_slider;
    private UILabel progress_lab;

    /// <summary>
    /// Index into mainTaskList, set by Start; setRewards, GetRewardCallback and GoForwardCallback
    /// all read it, so Start must have run first.
    /// </summary>
    private int questId_n { get; set; }

    void Awake()
    {
        // These child paths must match the prefab; a missing child gives null and the GetComponent
        // call after it throws.
        bg_tran = transform.FindChild("bg");
        diamond_tran = bg_tran.FindChild("reward_spr/diamond_spr");
        star_tran = bg_tran.FindChild("reward_spr/star_spr");
        close_btn = bg_tran.FindChild("close_btn").GetComponent<UIButton>();
        go_btn = bg_tran.FindChild("go_btn").GetComponent<UIButton>();
        get_btn = bg_tran.FindChild("get_btn").GetComponent<UIButton>();
        dec_lab = bg_tran.FindChild("dec_lab").GetComponent<UILabel>();
        progress_slider = bg_tran.FindChild("progress").GetComponent<UISlider>();
        progress_lab = bg_tran.FindChild("progress/Thumb/Label").GetComponent<UILabel>();
        m_tfHeart = bg_tran.Find("reward_spr/star_heart");
        m_tfNaE = bg_tran.Find("reward_spr/star_nae");
    }

    void Start()
    {
        // The index comes from GetCompleteNum. Once every quest is claimed it is the list's length,
        // and the last quest shows as claimed. A negative value means there is no quest to show,
        // so the panel keeps its prefab contents.
        questId_n = System.Math.Min(MainTaskManager.GetInstance().GetCompleteNum(), DataManager.instance.dataAI.mainTaskList.Count - 1);

        if(questId_n<0)
        {
            return;
        }

        MainTaskXmlConfigData data=DataManager.instance.dataAI.mainTaskList[questId_n];


        dec_lab.text=data.mainTaskConfigData.explain;//描述


        int requireNum_n=data.mainTaskConfigData.require.num;//需求数量
        // Clamped to at least 1 so the division below never divides by zero; a config value of 0
        // shows as out of 1.
        if(requireNum_n<1)
        {
            requireNum_n=1;
        }
        int finishNum_n=data.finishNum;

        // For example, 3 finished of 5 required gives 0.6 on the slider and the label 3/5.
        float sliderValue_f=(finishNum_n*1.0f)/requireNum_n;


        setRewards();//设置奖励



        // States 1 and 2 force a full bar and a label of required/required, whatever finishNum
        // holds. Any other value leaves both buttons as the prefab or the previous call left them.
        switch(data.complete)
        {
            case 0://未达成
                get_btn.gameObject.SetActive(false);
                // Go is only offered when skip_type names a destination that GoForwardCallback
                // handles.
                if(data.mainTaskConfigData.require.skip_type>0)
                {
                    go_btn.gameObject.SetActive(true);
                }
                else
                {
                    go_btn.gameObject.SetActive(false);
                }
                break;
            case 1://已达成,未领取
                get_btn.gameObject.SetActive(true);
                go_btn.gameObject.SetActive(false);

                sliderValue_f=1;
                finishNum_n=requireNum_n;
                break;
            case 2://已领取
                get_btn.gameObject.SetActive(false);
                go_btn.gameObject.SetActive(false);

                sliderValue_f=1;
                finishNum_n=requireNum_n;
                break;
        }

        progress_slider.value=sliderValue_f;
        progress_lab.text=finishNum_n.ToString()+"/"+requireNum_n.ToString();

        // This also runs on each rerun of Start from GetRewardCallback.
        CharacterListPanel.instance.UpdateMainQuestBtn(false, -1);
    }

    /// <summary>
    /// Gives each present reward a slot of -1, 0 or 1, which setRewardShow turns into an x offset
    /// of 60 per slot. With two rewards, the first in the order diamond, star, heart, NE takes -1
    /// and the second takes 1. A single reward keeps slot 0 and sits centred. With all four, every
    /// slot stays 0, so all four sit at x 0.
    /// </summary>
    void setRewards()
    {
        MainTaskXmlConfigData data=DataManager.instance.dataAI.mainTaskList[questId_n];

        int val_diamond_n=data.mainTaskConfigData.award.diamond;
        int val_star_n=data.mainTaskConfigData.award.star;
        int val_NE_n = data.mainTaskConfigData.award.NE;
        int val_heart_n = data.mainTaskConfigData.award.energy;

        int count_n=0;
        int pos_diamond_n=0;
        int pos_star_n=0;
        int pos_heart_n = 0;
        int pos_NE_n = 0;


        if(val_diamond_n>0){count_n++;}
        if(val_star_n>0){count_n++;}
        if (val_heart_n > 0) { count_n++; }
        if (val_NE_n > 0) { count_n++; }

        if(count_n==2)
        {
            int[] posArray_int={-1,1};
            int i = 0;
            if(val_diamond_n>0){pos_diamond_n=posArray_int[i];i++;}
            if(val_star_n>0){pos_star_n=posArray_int[i];i++;}
            if (val_heart_n > 0) { pos_heart_n = posArray_int[i]; i++; }
            if (val_NE_n > 0) { pos_NE_n = posArray_int[i]; i++; }
        }
        else if(count_n==3)
        {
            // With three rewards, the missing one decides the layout; the zero checks run in this
            // order. For example, with no NE the diamond sits at x -60, the heart at 0 and the
            // star at 60.
            if (val_NE_n == 0)
            {
                pos_diamond_n = -1;
                pos_star_n = 1;
                pos_heart_n = 0;
            }
            else if (val_diamond_n == 0)
            {
                pos_NE_n = -1;
                pos_star_n = 1;
                pos_heart_n = 0;
            }
            else if (val_star_n == 0)
            {
                pos_NE_n = -1;
                pos_diamond_n = 1;
                pos_heart_n = 0;
            }
            else if (val_heart_n == 0)
            {
                pos_NE_n = -1;
                pos_diamond_n = 1;
                pos_star_n = 0;
            }
        }



        setRewardShow(diamond_tran, val_diamond_n, pos_diamond_n);
        setRewardShow(star_tran, val_star_n, pos_star_n);
        setRewardShow(m_tfNaE, val_NE_n, pos_NE_n);
        setRewardShow(m_tfHeart, val_heart_n, pos_heart_n);
    }

    /// <summary>
    /// The icon is shown only for a count above 0, and SetActive is called only when the state
    /// changes. For example, slot -1 places the icon at local x -60. The icon needs a child named
    /// Label for the number.
    /// </summary>
    void setRewardShow(Transform spr_tran,int count_n,int pos_n)
    {
        bool state_b=false;
        if(count_n>0)
        {
            state_b=true;
        }

        if(spr_tran.gameObject.activeSelf!=state_b)
        {
            spr_tran.gameObject.SetActive(state_b);
        }

        if(state_b==true)//设置数值
        {
            spr_tran.localPosition=new Vector3((float)(60*pos_n),0,0);
            spr_tran.FindChild("Label").gameObject.GetComponent<UILabel>().text=count_n.ToString();
        }

    }

    //Get按钮 点击回调
    public void GetRewardCallback()
    {
        // Opens the gift panel first, then marks the quest claimed and refreshes the money
        // display. MainTaskManager then re-checks the other task conditions.
        UIManager.getInstance().activePanel("QuestGiftPanel", true, false, false, false);
        MainTaskManager.GetInstance().MainTaskCompleteCall(questId_n);

        MoneyPanel.UpdateCurrentShow();
        MainTaskManager.GetInstance().JudgeCopterComplete();
        MainTaskManager.GetInstance().JudgeUIComplete();

        // Calling Start again re-reads GetCompleteNum, so the panel moves on to the next quest, or
        // shows the last quest as claimed.
        Start();

        Sound.getInstance().Play("voice_click", 1.0f, false, true);
    }

    //Go按钮 点击回调
    public void GoForwardCallback()
    {
        // skip_type 0 and any unknown value leave the panel open, but they still report TaskBegin
        // below.
        MainTaskXmlConfigData data=DataManager.instance.dataAI.mainTaskList[questId_n];

        switch(data.mainTaskConfigData.require.skip_type)
        {
            case 0:
                break;
            case 1://进入三区主界面
                Close();
                CharacterListPanel.instance.ShowPanel2();
                break;
            case 2://进入二区任务
                Close();
                CharacterListPanel.instance.ShowMissionPanel();
                break;
            case 3://进入三区主界面
                Close();
                break;
            case 4://进入宠物页面
                Close();
                int petId_n=(int)DataManager.instance.dataAI.mainTaskList[questId_n].mainTaskConfigData.require.pet_id;
                CharacterListPanel.instance.PetBtnEvent(petId_n);
                break;
            case 5://打开商店
                Close();
                MoneyPanel.instance.ShopBtnEvent();
                break;
            case 6://打开苏音的地图
                Close();
                CharacterListPanel.instance.MapBtnEvent();
                break;
            default:
                break;
        }

        // Reported for every skip_type, with the quest's explain text used as the task name.
        DataEyeSDK.instance.TaskBegin(DataManager.instance.dataAI.mainTaskList[questId_n].mainTaskConfigData.explain,
            DCTaskType.DC_MainLine);

    }

    //关闭按钮
    public void Close()
    {
        // Acts only when accessName names a panel other than CharacterListPanel. It hides that
        // panel, reactivates CharacterListPanel and resets accessName, so a second call does
        // nothing. This method never hides MainQuestPanel itself.
        if(CharacterListPanel.accessName != "CharacterListPanel")
        {
            Sound.getInstance().Play("voice_click", 1.0f, false, true);
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false, false, false);
            UIManager.getInstance().activePanel("CharacterListPanel", true, true, false, false);
            CharacterListPanel.accessName = "CharacterListPanel";

            // While the gift flag is unset and exactly one main quest is complete, GiftPanel is
            // opened on top as well.
            if(!DataManager.instance.dataAI.m_bIsGetGift)
            {//检测潘先生出现
                int finsh_n=MainTaskManager.GetInstance().GetCompleteNum();
                if(finsh_n==1)
                {
                    UIManager.getInstance().activePanel("GiftPanel", true, false, false, false);
                }
            }
            
        }
    }

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
    }
}
