/*
 * Drives a shared bar that shows star, diamond and heart counts and holds the shop, quest, rank,
 * setting and back buttons, placed under several parent panels. Awake caches labels and buttons,
 * Start binds click handlers and trims pieces by parent name, and OnEnable refreshes the counts
 * and schedules the quest badge. Spending and earning go through updateUIMoney, which asks
 * DataManager to apply the change and then refreshes the labels. Navigation tracks the current and
 * previous panel in static fields of CharacterListPanel, and any copy outside CharacterListPanel
 * pushes its updates into the copy under it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoneyPanel : MonoBehaviour
{
    /// <summary>
    /// Stays true only until the end of the first OnEnable; updateUIMoney plays the pay sound only
    /// once it is false.
    /// </summary>
    private bool m_bIsFirstStart = true;
    /// <summary>
    /// Assigned in both Awake and OnEnable, so it points at whichever copy was enabled most
    /// recently.
    /// </summary>
    public static MoneyPanel instance;

    private UILabel m_labDiamond;
    private UILabel m_labStar;
    private UILabel m_labHeart;

    private UILabel m_labQuestNum;

    private UIButton m_btnRank;
    private UIButton m_btnBack;

    private UIButton m_btnBuyStar;
    private UIButton m_btnBuyDiamond;
    private UIButton m_btnQuest;
    private UIButton m_btnShop;
    private UIButton m_btnSetting;
    private UIButton m_btnBuyHeart;

    /// <summary>
    /// Result of the last updateUIMoney call: true when DataManager accepted the change.
    /// </summary>
    private bool deductMoney;

    private static Dictionary<string, int> lo;

    void Awake()
    {
        instance = this;
        // Each path must exist under this object, or the chained GetComponent call throws on a
        // null Transform.
        m_labDiamond = transform.Find("TopLeftSprite2/MoneyDiamond").GetComponent<UILabel>();
        m_labStar = transform.Find("TopLeftSprite1/MoneyStar").GetComponent<UILabel>();

        m_btnBuyStar = transform.Find("TopLeftSprite1/Button1").GetComponent<UIButton>();
        m_btnBuyDiamond = transform.Find("TopLeftSprite2/Button2").GetComponent<UIButton>();
        m_btnBuyHeart = transform.Find("TopLeftSprite0/Button0").GetComponent<UIButton>();

        m_btnQuest = transform.FindChild("Sprite/QuestButton").GetComponent<UIButton>();
        m_btnSetting = transform.FindChild("Sprite/SettingButton").GetComponent<UIButton>();

        m_labQuestNum = m_btnQuest.gameObject.transform.FindChild("Sprite/TaskNum").GetComponent<UILabel>();

        // The heart label is a sibling of the heart button, found through the button's parent
        // TopLeftSprite0.
        m_labHeart = m_btnBuyHeart.transform.parent.Find("MoneyEnergy").GetComponent<UILabel>();
    }

    void Start()
    {
        // The currency buttons are always bound; the buttons below are optional and are bound only
        // if found and active in the hierarchy.
        EventDelegate.Add(m_btnBuyStar.onClick, onStarBtnEvent);
        EventDelegate.Add(m_btnBuyDiamond.onClick, onDiamondBtnEvent);
        EventDelegate.Add(m_btnBuyHeart.onClick, onHeartBtnEvent);

        Transform transPanel = this.transform;
        Transform trans;
        trans = transPanel.FindChild("Btn_Back");
        if (trans && trans.gameObject.activeInHierarchy)
        {
            m_btnBack = trans.GetComponent<UIButton>();
            EventDelegate.Add(m_btnBack.onClick, onBackBtnCallBack);
        }

        trans = transPanel.FindChild("Sprite/RankButton");
        if (trans && trans.gameObject.activeInHierarchy)
        {
            m_btnRank = trans.GetComponent<UIButton>();
            EventDelegate.Add(m_btnRank.onClick, onRankBtnCallBack);
        }

        trans = transPanel.FindChild("Sprite/QuestButton");
        if (trans && trans.gameObject.activeInHierarchy)
        {
            m_btnQuest = trans.GetComponent<UIButton>();
            EventDelegate.Add(m_btnQuest.onClick, QuestBtnEvent);
        }

        trans = transPanel.FindChild("Sprite/ShopButton");
        if (trans && trans.gameObject.activeInHierarchy)
        {
            m_btnShop = trans.GetComponent<UIButton>();
            EventDelegate.Add(m_btnShop.onClick, ShopBtnEvent);
        }

        trans = transPanel.Find("Sprite/BoxButton");
        if (trans != null && trans.gameObject.activeInHierarchy)
        {
            UIButton btnBox = trans.GetComponent<UIButton>();
            EventDelegate.Add(btnBox.onClick, BoxBtnEvent);
        }
        // The setting button is bound whether or not it is active, and any NotYetPanelAction
        // component on it is then destroyed.
        EventDelegate.Add(m_btnSetting.onClick, SettingBtnEvent);

        NotYetPanelAction notyetAction = m_btnSetting.gameObject.GetComponent<NotYetPanelAction>();
        if (notyetAction)
        {
            Destroy(notyetAction);
        }

        // Runs after binding, so handlers on pieces hidden here stay registered.
        HideUselessPieces();

        OnUpdateWuXian();
    }

    /// <summary>
    /// When DataManager reports infinite resources, swaps the star, diamond and energy count labels
    /// for their alternative labels; nothing here turns the count labels back on.
    /// </summary>
    public void OnUpdateWuXian()
    {
        if (DataManager.instance.dataAI.m_bIsInfiniteResource)
        {
            UILabel label1 = transform.Find("TopLeftSprite1/MoneyStar").GetComponent<UILabel>();
            label1.gameObject.SetActive(false);

            UILabel label1_0 = transform.Find("TopLeftSprite1/MoneyWuXian").GetComponent<UILabel>();
            label1_0.gameObject.SetActive(true);

            UILabel label2 = transform.Find("TopLeftSprite2/MoneyDiamond").GetComponent<UILabel>();
            label2.gameObject.SetActive(false);

            UILabel label2_0 = transform.Find("TopLeftSprite2/MoneyDiamondWuXian").GetComponent<UILabel>();
            label2_0.gameObject.SetActive(true);

            UILabel label3 = transform.Find("TopLeftSprite0/MoneyEnergy").GetComponent<UILabel>();
            label3.gameObject.SetActive(false);

            UILabel label3_0 = transform.Find("TopLeftSprite0/EnergyWuXian").GetComponent<UILabel>();
            label3_0.gameObject.SetActive(true);
        }

        // Copies outside CharacterListPanel forward the update to the copy under it. That copy
        // fails this test, so forwarding stops after one step.
        if (transform.parent.name != "CharacterListPanel")
        {
            Transform t = CharacterListPanel.instance.transform.Find("MoneyPanel");
            if (t != null)
            {
                MoneyPanel mp = t.GetComponent<MoneyPanel>();
                mp.OnUpdateWuXian();
            }
        }
    }

    /// <summary>
    /// Chooses what to hide from the parent object's name. Under CharacterListPanel the back button
    /// is hidden, and under the six listed panels, e.g. TaskPanel, the whole Sprite button bar is
    /// hidden.
    /// </summary>
    private void HideUselessPieces()
    {
        bool isCharacterListPanel = false;
        bool iGameHall = false;
        bool isMainMissionPanel = false;
        string panelParent = transform.parent.name;
        switch (panelParent)
        {
            case "CharacterListPanel": isCharacterListPanel = true; break;
            case "RankListPanel": isMainMissionPanel = true; break;
            case "MainMissionPanel": isMainMissionPanel = true; break;
            case "TaskPanel": isMainMissionPanel = true; break;
            case "AchievementPanel": isMainMissionPanel = true; break;
            case "PetPanel": isMainMissionPanel = true; break;
            case "MapListPanel": isMainMissionPanel = true; break;
            default: break;
        }

        if (isCharacterListPanel)
        {
            transform.FindChild("Btn_Back").gameObject.SetActive(false);
        }

        if (iGameHall)
        {
            transform.FindChild("TopLeftSprite1").gameObject.SetActive(false);
            transform.FindChild("TopLeftSprite2").gameObject.SetActive(false);
        }

        if (isMainMissionPanel)
        {
            transform.FindChild("Sprite").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Deactivates the panel named in CharacterListPanel.accessName before another panel opens, and
    /// records in boforeAccessName where the back button should later return.
    /// </summary>
    private void disActiveUselseePanel()
    {
        // PetPanel and MainMissionPanel are remembered as themselves. Other panels reset the
        // return target to CharacterListPanel, except the shop, rank and task panels, which leave
        // the previous target as it was.
        if (CharacterListPanel.accessName.Equals("PetPanel"))
        {
            CharacterListPanel.boforeAccessName = "PetPanel";
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false, true, true);
        }
        else if (CharacterListPanel.accessName.Equals("MainMissionPanel"))
        {
            CharacterListPanel.boforeAccessName = "MainMissionPanel";
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false, true, true);
        }
        else
        {
            if (
                !CharacterListPanel.accessName.Equals("ShopMarkPanel")
                    && !CharacterListPanel.accessName.Equals("RankListPanel")
                    && !CharacterListPanel.accessName.Equals("TaskPanel")
                )
            {
                CharacterListPanel.boforeAccessName = "CharacterListPanel";
            }
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false, false, false);
        }
    }

    /// <summary>
    /// Opens the shop only when it is not already the current panel, then always selects its star
    /// tab through the shop's static instance.
    /// </summary>
    private void onStarBtnEvent()
    {
        if (CharacterListPanel.accessName != "ShopMarkPanel")
        {
            UIManager.getInstance().activePanel("ShopMarkPanel", true, false, false, false);
        }
        ShopMarkPanel.instance.starBtnOn();
    }

    public void OnToolBtnEvent()
    {
        if (CharacterListPanel.accessName != "ShopMarkPanel")
        {
            UIManager.getInstance().activePanel("ShopMarkPanel", true, false, false, false);
        }
        ShopMarkPanel.instance.itemBtnOn();
    }

    private void onDiamondBtnEvent()
    {
        if (CharacterListPanel.accessName != "ShopMarkPanel")
        {
            UIManager.getInstance().activePanel("ShopMarkPanel", true, false, false, false);
        }
        ShopMarkPanel.instance.diamondBtnOn();
    }

    /// <summary>
    /// The heart button shares the tool path, so it opens the shop on its item tab.
    /// </summary>
    private void onHeartBtnEvent()
    {
        OnToolBtnEvent();
    }

    /// <summary>
    /// Closes the current panel, reopens the remembered one (PetPanel, MainMissionPanel, otherwise
    /// CharacterListPanel) and resets the return target to CharacterListPanel.
    /// </summary>
    private void onBackBtnCallBack()
    {
        UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, true, false, false);
        string accessName = "CharacterListPanel";
        if (CharacterListPanel.boforeAccessName.Equals("PetPanel"))
        {
            accessName = "PetPanel";
        }
        else if (CharacterListPanel.boforeAccessName.Equals("MainMissionPanel"))
        {
            accessName = "MainMissionPanel";
        }
        // True only when returning to CharacterListPanel from MainMissionPanel while the
        // remembered target was neither PetPanel nor MainMissionPanel; in that case
        // OnRandOneCharacter runs after the panel is shown.
        bool isShowMe = false;
        if (accessName == "CharacterListPanel" && CharacterListPanel.accessName == "MainMissionPanel")
        {
            isShowMe = true;
        }
        UIManager.getInstance().activePanel(accessName, true, true, false, false);
        CharacterListPanel.accessName = accessName;
        CharacterListPanel.boforeAccessName = "CharacterListPanel";
        if (isShowMe)
        {
            CharacterListPanel.instance.OnRandOneCharacter();
        }
        Sound.getInstance().Play("voice_click", 1, false, true);
    }

    /// <summary>
    /// Clicking rank while the rank panel is already current only plays the click sound.
    /// </summary>
    private void onRankBtnCallBack()
    {
        if (CharacterListPanel.accessName != "RankListPanel")
        {
            disActiveUselseePanel();
            UIManager.getInstance().activePanel("RankListPanel", true, false, false, false);
            CharacterListPanel.accessName = "RankListPanel";
        }
        Sound.getInstance().Play("voice_click", 1, false, true);
    }

    private void QuestBtnEvent()
    {
        if (CharacterListPanel.accessName != "TaskPanel")
        {
            disActiveUselseePanel();
            UIManager.getInstance().activePanel("TaskPanel", true, false, false, false);
            CharacterListPanel.accessName = "TaskPanel";
        }
        Sound.getInstance().Play("voice_click", 1, false, true);
    }

    public void BoxBtnEvent()
    {
        UIManager.getInstance().activePanel("LuckDrawPanel", true, false, false, false);
    }

    /// <summary>
    /// Unlike onStarBtnEvent, the item tab is selected only when the shop is newly opened.
    /// </summary>
    public void ShopBtnEvent()
    {
        if (CharacterListPanel.accessName != "ShopMarkPanel")
        {
            UIManager.getInstance().activePanel("ShopMarkPanel", true, false, false, false);
            ShopMarkPanel.instance.itemBtnOn();
        }
        Sound.getInstance().Play("voice_click", 1, false, true);
    }

    public void SettingBtnEvent()
    {
        if (CharacterListPanel.accessName != "SettingPanel")
        {
            UIManager.getInstance().activePanel("SettingPanel", true, false, false, false);
        }
        Sound.getInstance().Play("voice_click", 1, false, true);
    }

    /// <summary>
    /// Refreshes the three count labels by applying a zero diamond change through updateUIMoney. A
    /// zero amount triggers neither the pay sound nor the gain effect, but a rejected change still
    /// opens the resource package view.
    /// </summary>
    void OnEnable()
    {
        UIManager.getInstance().activeHeartPanel(true);
        updateUIMoney(DataManager.MoneyType.diamond, 0);
        m_bIsFirstStart = false;
        instance = this;

        StartCoroutine("updateNeedShow");
    }

    /// <summary>
    /// Refreshes all three labels of the most recently enabled copy; the Unity object test skips
    /// the call when no copy exists or it was destroyed.
    /// </summary>
    public static void UpdateCurrentShow()
    {
        if (instance)
        {
            instance.ShowStarLabel();
            instance.ShowDiamondLabel();
            instance.ShowEnergyLabel();
        }
    }

    /// <summary>
    /// Yields two frames before reading the finished quest count, so it runs after the enabling
    /// frame and the next one.
    /// </summary>
    IEnumerator updateNeedShow()
    {
        yield return 0;
        yield return 0;
        UpdateQuestShow();
    }

    /// <summary>
    /// Format n0 adds group separators and no decimals, e.g. 12345 shows as 12,345 under an English
    /// culture.
    /// </summary>
    public void ShowStarLabel()
    {
        m_labStar.text = DataManager.instance.dataAI.star.ToString("n0"); ;
    }

    public void ShowDiamondLabel()
    {
        m_labDiamond.text = DataManager.instance.dataAI.diamond.ToString("n0");
    }

    public void ShowEnergyLabel()
    {
        m_labHeart.text = DataManager.instance.dataAI.m_heartData.GetHeartCount().ToString("n0");
    }

    /// <summary>
    /// Shows the badge only when finished achievements plus finished tasks exceed zero, e.g. 2 + 1
    /// shows 3. At zero the badge parent is hidden and the old text is left in place.
    /// </summary>
    public void UpdateQuestShow()
    {
        if (null == m_labQuestNum) return;

        int num = DataManager.instance.GetFinishedAchieve() + DataManager.instance.GetFinishedTask();

        bool bToShow = false;
        if (num > 0)
        {
            bToShow = true;
            m_labQuestNum.text = num.ToString();
        }

        GameObject f = m_labQuestNum.gameObject.transform.parent.gameObject;
        // Checks activeSelf first, so SetActive is called only on a change.
        if (f.activeSelf != bToShow) f.SetActive(bToShow);
    }

    /// <summary>
    /// Plays the purchase effect at the target's position for two seconds, reusing a pooled
    /// instance when one exists, then hands it back to the pool under its name.
    /// </summary>
    IEnumerator showGetMoneyEffect(string targetPath)
    {
        Transform target = transform.Find(targetPath).GetComponent<Transform>();

        string EffectName = "Effects-goumai";
        string path = "prefab/" + EffectName;
        //创建特效
        if (ResourceHelper.Load(path, "prefab") != null)
        {

            GameObject Effect = ObjectPool.GetInstance().Get(EffectName);
            if (Effect == null)
            {
                Effect = GameObject.Instantiate(ResourceHelper.Load(path, "prefab")) as GameObject;

            }

            //特效位置
            Effect.transform.localPosition = target.transform.position;
            //特效等比缩放
            Effect.transform.localScale = new Vector3(1, 1, 1);
            //指定特效名称
            Effect.name = EffectName;

            yield return new WaitForSeconds(2);

            // The name was set to EffectName above, so this pool key matches the key used by Get.
            ObjectPool.GetInstance().Add(Effect.name, Effect);
        }
    }


    /// <summary>
    /// Casts the amount to int, truncating toward zero (e.g. 2.9 becomes 2 and -2.9 becomes -2),
    /// then lets DataManager apply it and returns whether it did.
    /// </summary>
    public bool updateUIMoney(DataManager.MoneyType moneyType, float money)
    {
        if (DataManager.instance.upDataMoney(moneyType, (int)money))
        {
            ShowStarLabel();
            ShowDiamondLabel();
            ShowEnergyLabel();
            // Negative amounts are spending, and the pay sound plays for them once the first
            // OnEnable has finished. Positive star or diamond amounts spawn the gain effect over
            // that currency's block.
            if (!m_bIsFirstStart && money < 0)
            {
                Sound.getInstance().Play("voice_pay", 1, false, true);
            }
            switch (moneyType)
            {
                case DataManager.MoneyType.star: { if (money > 0) StartCoroutine(showGetMoneyEffect("TopLeftSprite1")); } break;
                case DataManager.MoneyType.diamond: { if (money > 0) StartCoroutine(showGetMoneyEffect("TopLeftSprite2")); } break;
                case DataManager.MoneyType.RMB: break;
            }
            deductMoney = true;
        }
        else
        {
            // When DataManager rejects a star or diamond change, the resource package view opens
            // instead; RMB changes do nothing here.
            switch (moneyType)
            {
                case DataManager.MoneyType.star: PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ResourcePackage, true); break;
                case DataManager.MoneyType.diamond: PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ResourcePackage, true); break;
                case DataManager.MoneyType.RMB: break;
            }

            deductMoney = false;
        }

        // Runs on both outcomes, so the CharacterListPanel copy shows the same counts after a
        // change made through any other copy.
        if ((transform != null) && (transform.parent != null) && (transform.parent.name != "CharacterListPanel"))
        {
            Transform t = CharacterListPanel.instance.transform.Find("MoneyPanel");
            if(t != null)
            {
                MoneyPanel mp = t.GetComponent<MoneyPanel>();
                mp.ShowStarLabel();
                mp.ShowDiamondLabel();
                mp.ShowEnergyLabel();
            }
        }

        return deductMoney;
    }

    /// <summary>
    /// Shows or hides the Sprite bar that holds the rank, quest, shop, box and setting buttons.
    /// </summary>
    public void ShowBtnBar(bool b_isShow)
    {
        Transform trans = transform.Find("Sprite");
        trans.gameObject.SetActive(b_isShow);
    }
}
