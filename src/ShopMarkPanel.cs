/*
 * Shop window with five tabs (character, diamond, item, pet, star), each a button paired with a
 * child panel. assBtn and assPanel track the selected tab. Every tab handler restores the previous
 * button's sprite, marks its own button as selected, hides the previous panel and shows its own,
 * so one page is visible at a time. Awake makes the star tab the starting selection. The diamond
 * and star tabs also show a payment notice when SdkMgr reports that channel open.
 */
using UnityEngine;

public class ShopMarkPanel : PanelBase {
    /// <summary>
    /// Set in Awake so other panels, such as NoEnoughMoney, can jump straight to a tab. It points
    /// to the most recently awakened instance.
    /// </summary>
    public static ShopMarkPanel instance;

    private UIButton characterBtn;
    private UIButton diamondBtn;
    private UIButton itemBtn;
    private UIButton petBtn;
    private UIButton starBtn;
    private UIButton assBtn;

    private Transform characterPanel;
    private Transform diamondPanel;
    private Transform itemPanel;
    private Transform petPanel;
    private Transform starPanel;
    private Transform assPanel;

    private UILabel m_labPayTips;

    private UISprite wutai;
    /// <summary>
    /// Sprite name restored on assBtn when the selection moves; every handler resets it to the
    /// unselected sprite.
    /// </summary>
    private string assName = "";
	// Use this for initialization
    void Awake()
    {
        instance = this;
        characterBtn = transform.Find("ButtonBar/CharacterButton").GetComponent<UIButton>();
        diamondBtn = transform.Find("ButtonBar/DiamondButton").GetComponent<UIButton>();
        itemBtn = transform.Find("ButtonBar/ItemButton").GetComponent<UIButton>();
        petBtn = transform.Find("ButtonBar/PetButton").GetComponent<UIButton>();
        starBtn = transform.Find("ButtonBar/StarButton").GetComponent<UIButton>();
        wutai = transform.Find("Background2/wutai").GetComponent<UISprite>();
        assName = "uiShop_btn_false";
        // The star tab counts as the starting selection, so the first switch has a non-null
        // previous button to reset. assPanel is given the matching star panel further down.
        assBtn = starBtn;
        EventDelegate.Add(characterBtn.onClick, characterBtnOn);
        EventDelegate.Add(diamondBtn.onClick, diamondBtnOn);
        EventDelegate.Add(itemBtn.onClick, itemBtnOn);
        EventDelegate.Add(petBtn.onClick, petBtnOn);
        EventDelegate.Add(starBtn.onClick, starBtnOn);

        characterPanel = transform.Find("ShopPanel_Character").GetComponent<Transform>();
        diamondPanel = transform.Find("ShopPanel_Diamond").GetComponent<Transform>();
        itemPanel = transform.Find("ShopPanel_Item").GetComponent<Transform>();
        petPanel = transform.Find("ShopPanel_Pet").GetComponent<Transform>();
        starPanel = transform.Find("ShopPanel_Star").GetComponent<Transform>();
        assPanel = starPanel;

        m_labPayTips = transform.Find("Lab_tips").GetComponent<UILabel>();
        // The notice starts hidden, and only the diamond and star handlers can show it.
        m_labPayTips.gameObject.SetActive(false);
    }

	void Start () {
        
        if (!DataManager.instance.dataAI.isFirstPay)
        {
            int heartCount = DataManager.instance.dataAI.star;
            int diamondCount = DataManager.instance.dataAI.diamond;
            int starCount = DataManager.instance.dataAI.m_heartData.GetHeartCount();
        }
	}

    public void characterBtnOn()
    {
        Sound.getInstance().Play("voice_click", 1, false);
        // Order matters: the old button's sprite is restored and the old panel hidden before
        // assBtn and assPanel move to this tab. Clicking the current tab again restores and then
        // re-selects the same button and panel.
        assBtn.normalSprite = assName;
        characterBtn.normalSprite = "uiShop_btn_true";
        assBtn = characterBtn;
        assName = "uiShop_btn_false";
        assPanel.gameObject.SetActive(false);
        characterPanel.gameObject.SetActive(true);
        assPanel = characterPanel;
        // The wutai sprite is enabled on the character and pet tabs and disabled on the diamond,
        // item and star tabs.
        wutai.enabled = true;
    }

    public void diamondBtnOn()
    {
        Sound.getInstance().Play("voice_click", 1, false);
        assBtn.normalSprite = assName;
        diamondBtn.normalSprite = "uiShop_btn_true";
        assBtn = diamondBtn;
        assName = "uiShop_btn_false";
        assPanel.gameObject.SetActive(false);
        diamondPanel.gameObject.SetActive(true);
        assPanel = diamondPanel; 
        wutai.enabled = false;

        bool bFlag = false;
        // GetIsOpen("1") decides whether the notice is visible. The Telecom pay type below also
        // switches it to 18-point black text.
        bFlag = SdkMgr.GetMgr().Pay.GetIsOpen("1");
        if (m_labPayTips != null)
        {
            m_labPayTips.gameObject.SetActive(bFlag);
            if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
            {
                m_labPayTips.fontSize = 18;
                m_labPayTips.color = Color.black;
            }
            m_labPayTips.text = "点击钻石下方按钮产生扣费,信息费由合\n作方代收,客服热线4001234567";
        }
    }

    public void itemBtnOn()
    {
        Sound.getInstance().Play("voice_click", 1, false);
        assBtn.normalSprite = assName;
        itemBtn.normalSprite = "uiShop_btn_true";
        assBtn = itemBtn;
        assName = "uiShop_btn_false";
        assPanel.gameObject.SetActive(false);
        itemPanel.gameObject.SetActive(true);
        assPanel = itemPanel;    
        wutai.enabled = false;
        if (m_labPayTips != null)
        {
            m_labPayTips.gameObject.SetActive(false);
        }
    }

    public void petBtnOn()
    {
        Sound.getInstance().Play("voice_click", 1, false);
        assBtn.normalSprite = assName;
        petBtn.normalSprite = "uiShop_btn_true";
        assBtn = petBtn;
        assName = "uiShop_btn_false";
        assPanel.gameObject.SetActive(false);
        petPanel.gameObject.SetActive(true);
        assPanel = petPanel;
        wutai.enabled = true;
    }

    public void starBtnOn()
    {
        Sound.getInstance().Play("voice_click", 1, false);
        assBtn.normalSprite = assName;
        starBtn.normalSprite = "uiShop_btn_true";
        assBtn = starBtn;
        assName = "uiShop_btn_false";
        assPanel.gameObject.SetActive(false);
        starPanel.gameObject.SetActive(true);
        assPanel = starPanel;
        wutai.enabled = false;

        bool bFlag = false;
        bFlag = SdkMgr.GetMgr().Pay.GetIsOpen("1");
        if (m_labPayTips != null)
        {
            m_labPayTips.gameObject.SetActive(bFlag);
            if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
            {
                m_labPayTips.fontSize = 18;
                m_labPayTips.color = Color.black;
            }
            m_labPayTips.text = "点击星星下方按钮产生扣费,信息费由合\n作方代收,客服热线4001234567";
        }
    }

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
        // Deactivation runs the base behaviour first, then this panel's own teardown hook.
        deinitShopMark();
    }

	void deinitShopMark()
    {
    }

    public void close()
    {
        // Closes by asking UIManager to deactivate the panel registered under this GameObject's
        // name.
        UIManager.getInstance().activePanel(this.transform.name, false);
        Sound.getInstance().Play("voice_click", 1, false);
    }
}
