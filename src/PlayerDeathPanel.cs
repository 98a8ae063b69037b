/*
 * Death screen for a run. Start wires the revive button to PlayerControl's revive handler and the
 * menu button to ClearPagePanel, writes the record-gap text and decides whether revive is shown as
 * free. Revive is free for mission indices up to 1 with no stars, or with Game's free revives,
 * infinite revive, or DataManager's free relives, checked in that order. A remaining count appears
 * as a badge, and a paid revive shows a tip label instead. ClearPagePanel saves, then opens
 * MissionFailPanel in mission mode or ClearPagePanel otherwise.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[AddComponentMenu("Zalrinor/UI/Panel/PlayerDeathPanel")]
public class PlayerDeathPanel : PanelBase
{
    private static int m_nDeathPackageTimes = 0;

    private UIButton resureBtn;
    private UILabel resureCost;
    private UIButton menuBtn;
    private UILabel fromNewRecord;

    void Awake()
    {
       
    }

    void Start()
    {
        resureBtn = this.transform.Find("PauseBg/ResureBtn").GetComponent<UIButton>();
        resureCost = this.transform.Find("PauseBg/ResureBtn/Label").GetComponent<UILabel>();
        resureCost.text = "×4";
        // Handlers are attached in Start, so they are added once for each instance of this
        // component.
        EventDelegate.Add(resureBtn.onClick, PlayerControl.Pc.ResurePlayerEvent);

        menuBtn = this.transform.Find("PauseBg/MenuBtn").GetComponent<UIButton>();
        EventDelegate.Add(menuBtn.onClick, ClearPagePanel);

        fromNewRecord = this.transform.Find("PauseBg/FromNewRecordLabel").GetComponent<UILabel>();
        SetFromNewRecordLabel();

        // 复活媒体作用
        UILabel lblTips = resureBtn.transform.Find("Lab_tips").GetComponent<UILabel>();
        int nLeft = 0;
        bool bType = false;
        // A non-null m_missionControl marks mission mode; outside it, only the later free-revive
        // sources apply.
        if (SceneControl.Instance.m_missionControl != null)
        {
            int nMissionID = SceneControl.Instance.GetSelectMissionIndex();
            if(nMissionID <= 1)
            {
                int nStars = DataManager.instance.dataAI.m_missionData.GetStarsInfo(nMissionID);
                if(nStars <= 0)
                {
                    bType = true;
                }
            }
        }  

        if(!bType)
        {
            // The first source that applies wins. Infinite revive leaves nLeft at 0, so it gets
            // the free icon with no count badge.
            if (Game.GetInstance().ResureFreeNumber > 0)
            {
                bType = true;
                nLeft = Game.GetInstance().ResureFreeNumber;
            }
            else if (DataManager.instance.dataAI.m_bIsInfiniteRevive)
            {
                bType = true;
            }
            else if(DataManager.instance.dataAI.m_nFreeRelive > 0)
            {
                bType = true;
                nLeft = DataManager.instance.dataAI.m_nFreeRelive;
            }
        }

        if (bType)
        {
            resureBtn.normalSprite = "icon_mffh";

            // The badge appears only with a counted source; infinite revive and early-mission
            // revives show the free icon alone.
            if(nLeft > 0)
            {
                UISprite sprTimes = resureBtn.transform.Find("Spr_freeTimes").GetComponent<UISprite>();
                sprTimes.gameObject.SetActive(true);
                UILabel lblTimes = sprTimes.transform.Find("Lab_freeTimes").GetComponent<UILabel>();
                lblTimes.text = string.Format("{0}", nLeft);
            }
        }


        bool isOpen = false;
        if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom || SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Unicom)
        {
            isOpen = true;
        }            

        isOpen = SdkMgr.GetMgr().Pay.GetIsOpen("1");


        if (!bType)
        {
            lblTips.gameObject.SetActive(true);
            // A paid revive shows the tip label, which the Telecom payment type sets to size 18
            // and white.
            if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
            {
                lblTips.fontSize = 18;
                lblTips.color = new Color(1, 1, 1);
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

    void ClearPagePanel()
    {
        // Endless mode, where m_missionControl is null, also saves the end page and plays the win
        // voice before the shared save.
        if(SceneControl.Instance.m_missionControl == null)
        {
            DataManager.instance.OnSaveEndPage();
            Sound.getInstance().Play("voice_mission_win", 1f, false, true);
        }

        DataManager.instance.OnSaveEndGameData();
        UIManager.getInstance().activePanel("PlayerDeathPanel", false);

        if(SceneControl.Instance.m_missionControl != null)
        {
            UIManager.getInstance().activePanel("MissionFailPanel", true);
        }
        else
        {
            UIManager.getInstance().activePanel("ClearPagePanel", true);
        }    
    }

    //在玩家死亡界面显示距离创记录还差多少分
    void SetFromNewRecordLabel(int difValue = 0)
    {
        // The gap is topScore minus the score truncated to int. For example, top 5000 and score
        // 4200.7 give 800. Zero or less, including a tie, shows the record-broken message.
        difValue = DataManager.instance.dataAI.topScore - (int)Game.GetInstance().CurrantScore;
        if (difValue > 0)
        {
            fromNewRecord.text = "[ffffff]离新纪录还差[0060ff]" + difValue + "[ffffff]分！";
        }
        else
        {
            fromNewRecord.text = "[dcb023]恭喜您,打破新的记录!";
        }
    }
}
