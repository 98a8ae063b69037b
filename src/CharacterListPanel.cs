/*
 * Drives the character-selection screen. In Awake it takes the character list from
 * CharacterManager and asks ResourceHelper for one model per character under a centering grid.
 * Each model carries a CharacterValue index, and that index keys every per-character list. When
 * the grid finishes centering, onFinished stores the centered index in `index` and refreshes the
 * info texts, price, arrows and scroll dots. updateCMsg records the price in `money` and
 * `moneyType`, and ClickLevel and LevelUpSuccess later read them to charge, unlock or level up
 * that same character. Panel1 is the browsing view and Panel2 the start view, and the navigation
 * handlers swap to other panels while recording the one they opened in accessName.
 */
using SdkInfo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CharacterListPanel : PanelBase {
	/// <summary>
	/// Reassigned in every Awake, so it points at the most recently awakened panel instance.
	/// </summary>
	public  static CharacterListPanel instance ;
	/// <summary>
	/// Read inside each model's load callback, not only when loading is requested. It picks the
	/// render layer (0 when true, 10 when false) and decides whether the info box animates in and
	/// out.
	/// </summary>
	public  bool isCharacterListPanel ;
	public Transform  cView ;
	float cTemp ;
	Transform player ;	
	Transform  list1 ;
    /// <summary>
    /// Assigned in Awake to the same list object as CharacterManager.instance.characterList. A
    /// position in this list is the character index used by every other list and lookup here.
    /// </summary>
    public List<CharacterXmlConfigData> characterArr;
    /// <summary>
    /// Holds one slot per character index and is padded with nulls, so a slot stays null until that
    /// model has loaded.
    /// </summary>
    List<GameObject> characterList_Big = new List<GameObject>();
    /// <summary>
    /// Models are appended in the order their loads complete, not by character index.
    /// </summary>
    List<GameObject> characterList_Small = new List<GameObject>();
	public UICenterOnChild   uiChi ;
	UICenterOnChild   uiChi2 ;
	UIButton       startBtn ;
	Transform panel1  ;
	Transform panel2 ;
    GameObject levelBtn;
    GameObject cSpriteLeft ;
	UILabel cName ;
	UIButton  startBG ;
	/// <summary>
	/// True while the info box is shown. msgIn and msgOut only play their animation when this flag
	/// changes, so repeated calls do not replay it.
	/// </summary>
	bool msgFlag = true;
    /// <summary>
    /// Shadows are appended as they load. They all come from one prefab, so Update can pair them
    /// with models purely by position in the list.
    /// </summary>
    List<GameObject> shadowList = new List<GameObject>();
    /// <summary>
    /// Read only once, in Awake, to choose between showing Panel2 and Panel1. Setting it later has
    /// no effect until the panel is awakened again.
    /// </summary>
    public bool isFromMap = false;

    /// <summary>
    /// Set from characterArr.Count in Awake and used by onFinished to hide the right arrow on the
    /// last character.
    /// </summary>
    int m_nCharacterCount = 0;
    //左右切换按钮
    private Transform m_tfLeftBtn;
    private Transform m_tfRightBtn;
	private UIScrollView m_scrollView;
	
	//主线任务
    private Transform questBtn_tran;            //任务按钮
    private Transform questTips_tran;           //任务提示

    //無限資源包
    private Transform m_tfInfiniteResourceBtn;

    //新手礼包
    private Transform m_tfNovicePackageBtn;
    private UILabel m_labNoviceTime;            //新手礼包时间

    private Transform m_tfUiGrid;
    private UILabel m_labPayTips;
    private GameObject m_goBookFinger;
    private UIButton m_btn360;
    /// <summary>
    /// Index of the character currently centered, written only by onFinished. Nearly every button
    /// handler acts on this character.
    /// </summary>
    int index;
    /// <summary>
    /// X position of the centered model when centering last finished. Update compares against it to
    /// detect that the user has started dragging.
    /// </summary>
    float xTemp;
    private Transform m_tfScrollPoint;
    private Transform m_tfCurScrollPot;
    /// <summary>
    /// Price of the next unlock or level for the current character, set by updateCMsg. ClickLevel
    /// charges it and LevelUpSuccess reports it.
    /// </summary>
    int money;

	#region PanelBase override
	/// <summary>
	/// Name of the panel this screen last opened. BackBtnEvent deactivates whatever panel is named
	/// here.
	/// </summary>
	public static string accessName = "CharacterListPanel";
    public static string boforeAccessName = "CharacterListPanel";

    /// <summary>
    /// Lookups depend on order: panel1 is found before the quest, gift and scroll-dot lookups that
    /// search under it, and characterArr is assigned before initCharacterList reads it.
    /// m_gTfLvEffect is sized in initCharacterList before any model callback touches it.
    /// </summary>
    void Awake(){
		instance = this ;
		accessName = "CharacterListPanel" ;
        boforeAccessName = "CharacterListPanel";
        levelBtn = transform.Find("Panel1/LevelButton").gameObject;
        cSpriteLeft = transform.Find("Panel2/CharacterSpriteLeft").gameObject;
        cName = transform.Find("Panel1/CharacterSprite/CharacterMsg/Sprite/CName").GetComponent<UILabel>();
        cValue = transform.Find("Panel1/CharacterSprite/CharacterMsg/CValue").GetComponent<UILabel>();
        cLabel = transform.Find("Panel1/CharacterSprite/CharacterMsg/CLabel").GetComponent<UILabel>();
        cCValue = transform.Find("Panel2/CharacterSpriteLeft/CCValue").GetComponent<UILabel>();
        startBtn = transform.FindChild("Panel2/btn/StartButton").GetComponent<UIButton>();
        panel1 = transform.FindChild("Panel1");
        panel2 = transform.FindChild("Panel2");

        //主线任务
        questBtn_tran = panel1.FindChild("BookButton");
        questTips_tran = questBtn_tran.FindChild("questTips_spr");

        //无限资源包
        m_tfInfiniteResourceBtn = panel1.FindChild("GiftButton");
        UIButton btn_infiniteResource = m_tfInfiniteResourceBtn.Find("GiftButton").GetComponent<UIButton>();
        EventDelegate.Add(btn_infiniteResource.onClick, OnClickInfiniteResourceBtn);
        // Hides the resource-pack button right away if the infinite-resource flag is already set.
        OnUpdateInfiniteResouceBtn();
        //新手礼包
        m_tfNovicePackageBtn = panel1.Find("NoviceButton");
        UIButton btn_novicePackage = m_tfNovicePackageBtn.Find("GiftButton").GetComponent<UIButton>();
        EventDelegate.Add(btn_novicePackage.onClick, OnClickNaerPackageBtn);
        OnUpdateNaerPackageBtn();

        // Exactly one of the two panels is left active, so the screen opens either on browsing
        // (Panel1) or on start (Panel2).
        if (isFromMap == true) {
            panel2.gameObject.SetActive(true);
            panel1.gameObject.SetActive(false);
        }else {
            panel1.gameObject.SetActive(true);
            panel2.gameObject.SetActive(false);
        }


        characterArr = (CharacterManager.instance.characterList);
        
        // Needs panel1 to be set already, because it finds the scroll-dot container under panel1.
        initCharacterList();
        
  
    
        updateTopScore();
        
		updateNaerValue();
		

        m_tfUiGrid = transform.FindChild("CharacterViewSprite/CharacterView(Big)/UIGrid");
  		uiChi = m_tfUiGrid.GetComponent<UICenterOnChild>();
        // From here on, each finished centering of the big grid calls onFinished, which keeps
        // `index` and the info area in step.
        uiChi.onFinished = onFinished;
        m_nCharacterCount = characterArr.Count;
        Transform tf_upArear = transform.Find("Panel1");
        m_tfLeftBtn = tf_upArear.Find("BtnLeft");
        m_tfRightBtn = tf_upArear.Find("BtnRight");
        m_scrollView = transform.Find("CharacterViewSprite/CharacterView(Big)").GetComponent<UIScrollView>();
		
		cView = transform.Find("CharacterViewSprite/CharacterView(Big)").GetComponent<Transform>();
		cTemp = cView.transform.position.x;
        // Runs before SetJingDianBtnStage, which reads star data from the mission data.
        MissionSceneController.LoadMissionXML();
        SetJingDianBtnStage();

        m_labPayTips = transform.Find("Panel1/LevelButton/Lab_tips").GetComponent<UILabel>();
        m_labPayTips.gameObject.SetActive(false);

        // Built only once: three heart sprites named LevelStar0 to LevelStar2, which updateStar
        // later indexes directly.
        if (m_sprHp == null)
        {
            m_sprHp = new UISprite[3];
            for (int i = 0; i < 3; ++i)
            {
                m_sprHp[i] = panel1.Find("CharacterSprite/CharacterMsg/LevelStar/Grid/LevelStar" + i).GetComponent<UISprite>();  
            }
        }

        m_goBookFinger = transform.Find("Panel1/BookButton/Spr_findger").gameObject;
        m_goBookFinger.SetActive(false);

        m_btn360 = panel1.Find("Btn_360").GetComponent<UIButton>();
        // The 360 login button is kept only when SdkMgr reports the QiKu channel type. On every
        // other channel its object is destroyed here.
        if (SdkMgr.enChannelType == SdkMgr.ChannelType.QiKu)
        {
            EventDelegate.Add(m_btn360.onClick, OnLogin360);
        }
        else {
            GameObject.Destroy(m_btn360.gameObject);
        }
    }

    public void OnLogin360() {
        SdkMgr.GetMgr().OnLoginQiKu();
    }

    public void OnSuccessLogin360() {
        // Unity's overloaded == treats a destroyed object as null, so this check also covers the
        // button already destroyed in Awake.
        if (m_btn360 != null) {
            GameObject.Destroy(m_btn360.gameObject);
        }
    }

    /// <summary>
    /// Reads the star count of mission 0. With fewer than 1 star, NextButton is disabled. Otherwise
    /// it is re-enabled and its Spr_locked child is hidden, and nothing here shows that child
    /// again.
    /// </summary>
    public void SetJingDianBtnStage() {
        int nCountNum = DataManager.instance.dataAI.m_missionData.GetStarsInfo(0) ;
        UIButton btn_jingDian = transform.Find("Panel1/NextButton").GetComponent<UIButton>();
        
        if (nCountNum < 1)
        {
            // Checking the current state first means SetState runs only on an actual change, not
            // on every refresh.
            if (btn_jingDian.state != UIButtonColor.State.Disabled)
            {
                btn_jingDian.SetState(UIButtonColor.State.Disabled, true);
                btn_jingDian.enabled = false;
            } 
        }
        else {
            if (btn_jingDian.enabled == false)
            {
                btn_jingDian.SetState(UIButtonColor.State.Normal, true);
                btn_jingDian.enabled = true;
            }
            


            UISprite spr_jindianLocked = btn_jingDian.transform.Find("Spr_locked").GetComponent<UISprite>();
            spr_jindianLocked.gameObject.SetActive(false);
        }
        

    }

    //更新無限資源包
    public void OnUpdateInfiniteResouceBtn() {
        // Only hides the button; nothing in this method shows it again once the flag is set.
        if (m_tfInfiniteResourceBtn!= null && DataManager.instance.dataAI.m_bIsInfiniteResource == true)
        {
            m_tfInfiniteResourceBtn.gameObject.SetActive(false);
        }
    }

    private void OnClickInfiniteResourceBtn()
    {
        PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ResourcePackage);
        Sound.getInstance().Play("voice_click");
    }

    

    //更新奈儿礼包
    public void OnUpdateNaerPackageBtn() {

        // Works one way like the resource button: when the package data reports the NaerPackage
        // view as not open, the button is hidden and never re-shown here.
        if (m_tfNovicePackageBtn!= null && DataManager.instance.dataAI.m_packageData.GetPackageViewStage(EnPackageViewType.NaerPackage) == false) {
            m_tfNovicePackageBtn.gameObject.SetActive(false);
        }
    }

    private void OnClickNaerPackageBtn()
    {
        
        PackageControl.GetInstance().OpenPackageView(EnPackageViewType.NaerPackage);
        Sound.getInstance().Play("voice_click");
    }


    /// <summary>
    /// Each navigation handler hides this panel, shows the target panel and stores the target's
    /// name in accessName, so BackBtnEvent can reverse the switch.
    /// </summary>
    public void MapBtnEvent(){
		UIManager.getInstance().activePanel("CharacterListPanel", false);
		UIManager.getInstance().activePanel("MapListPanel", true);
		accessName = "MapListPanel" ;
        Sound.getInstance().Play("voice_click");
    }
    /// <summary>
    /// Passes 1 so PetPanel centers on pet index 1. Calling PetBtnEvent directly defaults to index
    /// 0.
    /// </summary>
    public void PetBtnCallBack() {
        PetBtnEvent(1);
    }
    /// <summary>
    /// SetCenterIndex is called after activePanel, so PetPanel.instance must already exist by then.
    /// </summary>
    public void PetBtnEvent(int n_centerIndex = 0){
		UIManager.getInstance().activePanel("CharacterListPanel", false);
		UIManager.getInstance().activePanel("PetPanel", true);
        PetPanel.instance.SetCenterIndex(n_centerIndex);
		accessName = "PetPanel" ;
        Sound.getInstance().Play("voice_click");
    }

    public void QuestBtnEvent() {
        UIManager.getInstance().activePanel("CharacterListPanel", false);
        UIManager.getInstance().activePanel("TaskPanel", true);
        accessName = "TaskPanel";
        Sound.getInstance().Play("voice_click");
    }

    public void ShopBtnEvent() {
        UIManager.getInstance().activePanel("CharacterListPanel", false);
        UIManager.getInstance().activePanel("ShopMarkPanel", true);
        accessName = "ShopMarkPanel";
        Sound.getInstance().Play("voice_click");
    }

    /// <summary>
    /// Unlike the other navigation handlers, this one plays no click sound.
    /// </summary>
    public void RankBtnEvent()
    {
        UIManager.getInstance().activePanel("CharacterListPanel", false);
        UIManager.getInstance().activePanel("RankListPanel", true);
        accessName = "RankListPanel";
    }
  
    /// <summary>
    /// Closes the panel named in accessName, reopens this one and clears the name. A second call in
    /// a row passes an empty name to activePanel.
    /// </summary>
    public void BackBtnEvent(){
		UIManager.getInstance().activePanel(accessName, false);
		UIManager.getInstance().activePanel("CharacterListPanel", true);
		accessName = string.Empty ;
        Sound.getInstance().Play("voice_click");
    }


	/// <summary>
	/// Runs after Awake has requested every model. The start button is wired here rather than in
	/// Awake, and one shadow per character is requested.
	/// </summary>
	void Start () {
        StartCoroutine("firstStart");
		EventDelegate.Add(startBtn.onClick, ClickStartGame);
        createShadow();
	}

    public override void OnUiActive() {
        base.OnUiActive();

        
    }

	/// <summary>
	/// Finds the grid child named "player_goose_" plus index minus one; from index 3 it looks for
	/// "player_goose_2". onFinished hides this arrow at index 0.
	/// </summary>
	public void OnMoveLeft()
	{
		if(m_scrollView != null)
		{
			

			int nCenterIndex = index - 1;
			string tf_roleItemName = "player_goose_" + nCenterIndex;
			uiChi.CenterOn(m_tfUiGrid.Find(tf_roleItemName));

            Sound.getInstance().Play("voice_click");
        }
	}

	/// <summary>
	/// Mirrors OnMoveLeft with index plus one; from index 3 it looks for "player_goose_4".
	/// </summary>
	public void OnMoveRight()
	{
		if(m_scrollView != null)
		{
			

			int nCenterIndex = index + 1;
			string tf_roleItemName = "player_goose_" + nCenterIndex;
			uiChi.CenterOn(m_tfUiGrid.Find(tf_roleItemName));

            Sound.getInstance().Play("voice_click");
        }
	}

    //随机一个角色
    public void OnRandOneCharacter()
    {

        // Does nothing while the UI guide is running.
        if (DataManager.instance.dataAI.m_uiGuideData.GetIsGuide())
            return;

        if (m_scrollView != null && DataManager.instance.dataAI.m_uiGuideData.GetIsGuide() == false)
        {
            // Random.Range with int bounds excludes the maximum, so nRandCent is 0 to 99. The test
            // below passes for 11 of those 100 values, about an 11% chance.
            int nRandCent = Random.Range(0, 100);
            if (nRandCent <= 10)
            {
                List<int> lisUnLock = new List<int>();
                for (int i = 0, count = CharacterManager.instance.characterList.Count; i < count; i++)
                {
                    if (!CharacterManager.instance.characterList[i].isLock)
                    {
                        lisUnLock.Add(i);
                    }
                }

                //数量不少于6个才有概率判断
                if (lisUnLock.Count > 5)
                {
                    // The int upper bound is exclusive, so with 7 entries Range(0, 6) returns 0 to
                    // 5 and picks from the first six positions of lisUnLock.
                    int nRandIndex = Random.Range(0, lisUnLock.Count - 1);
                    OnCharacterCenterByIndex(lisUnLock[nRandIndex]);
                }
            }
        }
    }

    //默认相机看向最高索引的角色
    public void OnMaxIndexCharacter() {
        int nCount = CharacterManager.instance.characterList.Count;
        int nTargetIndex = 0;
        for (int i = nCount - 1; i > -1; --i) {
            if (CharacterManager.instance.characterList[i].isLock) {
                nTargetIndex = i;
                break;
            }
        }

        OnCharacterCenterByIndex(nTargetIndex);
    }

    //看向指定索引的角色
    public void OnCharacterCenterByIndex(int n_index) {
        string tf_roleItemName = "player_goose_" + n_index;
        uiChi.CenterOn(m_tfUiGrid.Find(tf_roleItemName));
    }

    /// <summary>
    /// Called through uiChi.onFinished when centering ends. The index comes from the CharacterValue
    /// that addCharacterListBig attached to the model.
    /// </summary>
    public void onFinished() {
        index = uiChi.centeredObject.GetComponent<CharacterValue>().index;

		// The price and info area is refreshed only while the browsing panel (Panel1) is active.
		if( transform.Find("Panel1").gameObject.activeSelf == true )
        	updateCMsg(index);
        
        if(isCharacterListPanel)
            msgIn();

        if(uiChi.centeredObject!=null)
            {
                // Becomes the baseline position that Update uses to detect a new drag.
                xTemp = uiChi.centeredObject.transform.position.x;
            }
        //角色价格
        updateStartBtn();

        SetCurScrollPotPos(index);

        Sound.getInstance().Play("voice_fanye");

        // Arrow visibility: index 0 hides the left arrow, the last index hides the right one, and
        // any index in between shows both. With 9 characters, index 8 hides the right arrow.
        if (index <= 0)
        {
            if (m_tfLeftBtn != null)
                m_tfLeftBtn.gameObject.SetActive(false);
        }
        else if (index >= (m_nCharacterCount - 1))
        {
            if (m_tfRightBtn != null)
                m_tfRightBtn.gameObject.SetActive(false);
        }
        else
        {
            if (m_tfRightBtn != null && m_tfRightBtn.gameObject.activeSelf == false)
                m_tfRightBtn.gameObject.SetActive(true);
            if (m_tfLeftBtn != null && m_tfLeftBtn.gameObject.activeSelf == false)
                m_tfLeftBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the legacy Animation clip MsgIn only when the box is currently out, then marks it as
    /// in.
    /// </summary>
    void msgIn(){
        if(msgFlag == false){
            transform.Find("Panel1/CharacterSprite/CharacterMsg").animation.Play("MsgIn");
            msgFlag = true;
        }
    }

    void msgOut(){
        if( msgFlag==true ){
            transform.Find("Panel1/CharacterSprite/CharacterMsg").animation.Play("MsgOut");
            msgFlag = false;
        }
    }

    /// <summary>
    /// Waits 0.01 s, then centers again on whichever object uiChi already reports as centered.
    /// </summary>
    IEnumerator firstStart() { 
    	yield return new WaitForSeconds(0.01f);
    	uiChi.CenterOn(uiChi.centeredObject.transform);
    	yield return 0;
        StopCoroutine("firstStart");
    }

	/// <summary>
	/// Runs each frame. It exits early until something is centered, because every later check reads
	/// the centered object.
	/// </summary>
	void Update () {

        if(uiChi.centeredObject==null){
            return ;
        }

        // Every 6th frame, compares the magnitudes of the centered model's x and xTemp. Going from
        // x 0.2 to 0.35 differs by 0.15, which is over 0.1, so the info box slides out until
        // onFinished brings it back.
        if(Time.frameCount % 6  == 0)
        if( Mathf.Abs(Mathf.Abs(uiChi.centeredObject.transform.position.x) - Mathf.Abs(xTemp)) > 0.1f && isCharacterListPanel == true ){
            msgOut();
        }

        // The else below belongs to the inner if, so the hint finger is touched only every 300th
        // frame (every 5 s at 60 fps). It is shown when Panel1 is active, no guide is running and
        // this panel is the top UI, and hidden otherwise.
        if(Time.frameCount % 300 == 0)
        if (transform.Find("Panel1").active 
            && DataManager.instance.dataAI.m_uiGuideData.GetIsGuide() == false
            && UIManager.getInstance().GetTopUiName() == this.name)
        {
            if( m_goBookFinger.active == false)
                m_goBookFinger.SetActive(true);
        }
        else
        {
            if (m_goBookFinger.active)
                m_goBookFinger.SetActive(false);
        }
	    
        // Shadows follow the models by index; a model or shadow that has not loaded yet is skipped.
        for(int i=0;i<characterList_Big.Count && i<shadowList.Count;i++)
            if (characterList_Big[i] != null)
                shadowList[i].transform.position = characterList_Big[i].transform.position;
	}
  
	
    /// <summary>
    /// For each character, requests its big model and a scroll dot, then asks the grid to
    /// reposition and centers the dot row.
    /// </summary>
    void initCharacterList() {
        list1 = transform.Find("CharacterViewSprite/CharacterView(Big)/UIGrid");
        m_tfScrollPoint = panel1.Find("Scroll_point/Container");
        m_tfCurScrollPot = m_tfScrollPoint.Find("Spr_curPoint");


        // Sized to the character count before any load callback runs, because OnUpdateLvEffect
        // indexes it by character index.
        m_gTfLvEffect = new Transform[characterArr.Count];
        for (int i = 0; i < characterArr.Count; ++i)
        {
             addCharacterListBig(characterArr, i, list1);
             CreateScrollPoints(i);
        }
        list1.GetComponent<UIGrid>().repositionNow = true;

        SetScrollPointsPos(characterArr.Count);
    }

    /// <summary>
    /// Index 0 reuses the existing Spr_pot_0 as the template. Each further dot is a clone named
    /// Spr_pot_N at x = N × 27, so index 3 sits at 81. SetCurScrollPotPos finds dots by that name.
    /// </summary>
    private void CreateScrollPoints(int n_index)
    {
        if (n_index > 0)
        {
            GameObject goScrollPoint = (GameObject)Instantiate(m_tfScrollPoint.Find("Spr_pot_0").gameObject);
            goScrollPoint.transform.parent = m_tfScrollPoint;
            goScrollPoint.transform.name = "Spr_pot_"+n_index;
            goScrollPoint.transform.localPosition = new Vector3(n_index * 27, 0, 0);
            goScrollPoint.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Shifts the dot row left so it centers on the container's original x. With 5 dots (0 to 108)
    /// the shift is 27 × 2 = 54, putting the middle dot at 0. With 4 dots (0 to 81) the shift is 54
    /// − 13.5 = 40.5, the midpoint of the row. With 0 or 1 dot nothing moves.
    /// </summary>
    private void SetScrollPointsPos(int n_pointCount) {
        if (n_pointCount <= 1)
            return;

        Vector3 v3_posScrollConitaner = m_tfScrollPoint.localPosition;
        v3_posScrollConitaner.x = v3_posScrollConitaner.x - 27 * (n_pointCount/2);

        if (n_pointCount % 2 == 0)
            v3_posScrollConitaner.x = v3_posScrollConitaner.x + 13.5f;
        m_tfScrollPoint.localPosition = v3_posScrollConitaner;
    }
    /// <summary>
    /// Moves the highlight sprite onto the dot for this index. If no dot has that name, the
    /// highlight stays where it was.
    /// </summary>
    private void SetCurScrollPotPos(int n_index)
    {
        if (m_tfScrollPoint != null && m_tfCurScrollPot != null)
        {
            Transform tf_tar = m_tfScrollPoint.Find("Spr_pot_" + n_index);
            if (tf_tar != null)
            {
                m_tfCurScrollPot.localPosition = tf_tar.localPosition;
            }
        }
    }
    
    /// <summary>
    /// `i` is a parameter of this call, so each load callback keeps its own index. The loaded model
    /// is placed at the grid origin, turned 180° on Y and tagged with a CharacterValue carrying
    /// that index.
    /// </summary>
    void addCharacterListBig(List<CharacterXmlConfigData> characterArr, int i, Transform list){
        
         ResourceHelper.Instantiate("player/" + characterArr[i].characterConfigData.model,"player/" + characterArr[i].characterConfigData.model, (string name,Object res) => {
            GameObject player_ = (GameObject)Instantiate(res);
            Transform tf_player = player_.transform;
            tf_player.name = characterArr[i].characterConfigData.model;
            tf_player.parent = list;
            tf_player.localPosition = new Vector3(0f, 0f, 0f);
            tf_player.localEulerAngles = new Vector3(0f, 180f, 0f);
            tf_player.localScale = new Vector3(1f, 1f, 1f);
            player_.AddComponent<UISprite>();
            player_.AddComponent<CharacterValue>().index = i;
            if (isCharacterListPanel == false)
            {
                // The layer is chosen from isCharacterListPanel at the moment this model finishes
                // loading.
                Renderer[] meshs = tf_player.GetComponentsInChildren<Renderer>();
                foreach (var r in meshs)
                {
                    r.gameObject.layer = 10;
                }
            }
            else {
                Renderer[] meshs = tf_player.GetComponentsInChildren<Renderer>();
                foreach (var r in meshs)
                {
                    r.gameObject.layer = 0;
                }
            }
            // Models load in any order, so each is stored at its own character index.
            // OnUpdateLvEffect and OnUpdateLvSkin index this list by character index.
            while (characterList_Big.Count <= i)
                characterList_Big.Add(null);
            characterList_Big[i] = player_;
            //等级特效
            OnUpdateLvEffect(i);
            //等级皮肤
            OnUpdateLvSkin(i); 
         },true);
	}

    //添加等级特效
    Transform[] m_gTfLvEffect;
    /// <summary>
    /// Returns while the model at this index has not loaded yet. addCharacterListBig calls this
    /// again once it arrives, so the effect is applied then.
    /// </summary>
    void OnUpdateLvEffect(int n_index) {
        if (n_index >= characterList_Big.Count || characterList_Big[n_index] == null)
            return;

        // A single-space placeholder that matches no effect name, so a slot with no effect always
        // counts as changed.
        string str_originEffectName = " ";
        if (m_gTfLvEffect[n_index] != null)
        {
            str_originEffectName = m_gTfLvEffect[n_index].name;
        }

        Transform tf_parent = characterList_Big[n_index].transform;
        int nLevel = characterArr[n_index].level;
        string str_effectName = null;
        Vector3 v3_effectPos = new Vector3(0, -0.1f, 0);
        // Level tiers: 1 to 5 use Effect_sj001, 6 to 9 use Effect_sj002, and 10 or more use
        // Effect_sj003 placed slightly higher at y −0.05. A level of 0 or below chooses no effect
        // and leaves any existing one in place.
        if (nLevel >= 1 && nLevel <= 5)
        {
            str_effectName = "Effect_sj001";
        }
        else if (nLevel >= 6 && nLevel <= 9)
        {
            str_effectName = "Effect_sj002";
        }
        else if (nLevel >= 10)
        {
            str_effectName = "Effect_sj003";
            v3_effectPos.y = -0.05f;
        }

        // The effect is rebuilt only when the tier changes. Going from level 5 to 6 swaps sj001
        // for sj002, while going from 6 to 7 keeps sj002 as it is.
        if (str_effectName != null && str_originEffectName != str_effectName)
        {
            if (m_gTfLvEffect[n_index] != null)
            {
               // The slot is cleared before the new effect is requested and stays null until the
               // load callback fills it.
               Destroy(m_gTfLvEffect[n_index].gameObject);
               m_gTfLvEffect[n_index] = null;
           }
        
            //创建特效
            ResourceHelper.Instantiate(str_effectName, "prefab/" + str_effectName, (string name1, Object res1) => {
                GameObject go_effect = (GameObject)Instantiate(res1);
                go_effect.transform.name = str_effectName;
                go_effect.transform.parent = tf_parent;
                go_effect.transform.localPosition = v3_effectPos;
                go_effect.transform.localScale = Vector3.one;
                go_effect.SetActive(true);
                m_gTfLvEffect[n_index] = go_effect.transform;
            });
        }
    }

    //等级换皮肤
    void OnUpdateLvSkin(int n_index) {
        if (n_index >= characterList_Big.Count || characterList_Big[n_index] == null)
            return;
        Transform tf_parent = characterList_Big[n_index].transform;
        int nLevel = characterArr[n_index].level;

        SkinnedMeshRenderer[] meshs = tf_parent.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (meshs != null)
        {
            SceneControl.Instance.SetUpdataPlayerSkin(meshs, n_index, nLevel);
        }
    }

    /// <summary>
    /// Builds a clickable model: like the big model, plus UICenterOnClick, UIDragScrollView and a
    /// trigger BoxCollider 0.5 × 0.5 raised 0.35 on Y. CharacterValue marks it as a small view.
    /// </summary>
    void addCharacterListSmall(List<CharacterXmlConfigData> characterArr, int i, Transform list) {
        
        ResourceHelper.Instantiate("player/" + characterArr[i].characterConfigData.model,"player/" + characterArr[i].characterConfigData.model, (string name,Object res) => {
            GameObject player = (GameObject)Instantiate(res);
            player.transform.name = characterArr[i].characterConfigData.model;
            player.transform.parent = list.GetComponent<Transform>();
            player.transform.localPosition = new Vector3(0f, 0f, 0f);
            player.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            player.transform.localScale = new Vector3(1f, 1f, 1f);
            player.AddComponent<UISprite>();
            if (isCharacterListPanel == false)
            {
                Renderer[] meshs = player.transform.GetComponentsInChildren<Renderer>();
                foreach (var r in meshs)
                {
                    r.gameObject.layer = 10;
                }
            }
            else
            {
                Renderer[] meshs = player.transform.GetComponentsInChildren<Renderer>();
                foreach (var r in meshs)
                {
                    r.gameObject.layer = 0;
                }
            }
            player.AddComponent<CharacterValue>().index = i;
            player.GetComponent<CharacterValue>().isSmallView = true;
            player.AddComponent<UICenterOnClick>();
            player.AddComponent<UIDragScrollView>();
            player.AddComponent<BoxCollider>();
            player.GetComponent<BoxCollider>().isTrigger = true;
            player.GetComponent<BoxCollider>().center = new Vector3(0, 0.35f, 0);
            player.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
            characterList_Small.Add(player);
        });
    }

    /// <summary>
    /// Requests one shadow per character. Each is named from the shadow count at its own load time,
    /// parented under ShadowSprite/UIGrid and stretched to 1.4 on X.
    /// </summary>
    void createShadow(){
        for (int i = 0; i < characterArr.Count; i++) {

            ResourceHelper.Instantiate("player/CShadow","player/CShadow", (string name,Object res) => {
                GameObject go = (GameObject)Instantiate(res);
                Transform cShadow = transform.Find("ShadowSprite/UIGrid").GetComponent<Transform>();
                go.transform.name = "CShadow" + shadowList.Count;
                go.transform.parent = cShadow.transform;
                go.transform.localScale = new Vector3(1.4f, 1f, 1f);
                shadowList.Add(go);
            });

        }
    }

	/// <summary>
	/// On the first show this runs after Awake and before Start. Every later activation refreshes
	/// the score, hearts count, quest button (forced), login award check and hint finger.
	/// </summary>
	void OnEnable() {
        if (SceneControl.Instance)
        {
            SceneControl.Instance.ResetUICameraMaskLayer();
        }
		StartCoroutine(MakeMoneyPanelTop());
        
        updateTopScore();
		updateNaerValue();
		
        //任务按钮状态
        UpdateMainQuestBtn(true);
        // With the default −1 this only acts when index equals −1.
        UpdateFirstPayBtn();
        IsOpenLoginAwardView();
        m_goBookFinger.SetActive(false);

        StartUseItemsPanel.ClearPanel();
    }

    /// <summary>
    /// Skipped while the guide runs. It opens the login award panel when today's entry, picked by
    /// LoginDay, is not yet marked as logged in and the HTTP login succeeded.
    /// </summary>
    public void IsOpenLoginAwardView() {
        if (DataManager.instance.dataAI.m_uiGuideData.GetIsGuide() == true)
            return;

        int nIndex = LoginAwardManager.GetInstance().LoginDay();
        if (DataManager.instance.dataAI.loginAwardList[nIndex].islogined == false && HttpData.GetInstance().isLoginSuccess == true) {
            LoginAwardPanel.ShowPanel();
        }
    }

    void updateTopScore(){
    	// Format "n0" adds group separators and no decimals; in an English culture 1234567 shows
    	// as "1,234,567".
    	transform.Find("Panel2/ScoreSprite/TopScore").GetComponent<UILabel>().text = DataManager.instance.TopScore.ToString ("n0");
    }

   

    void updateNaerValue(){
        int nCountNum = Game.GetInstance().FixedNaeDb;
        transform.Find("Panel2/ScoreSprite/NaerValue").GetComponent<UILabel>().text = "×"+nCountNum;
    }

    /// <summary>
    /// 刷新任务按钮
    /// </summary>
    public void UpdateMainQuestBtn(bool isForceUpdate_b = false, int questId_n = -1) {
        if (questBtn_tran.gameObject.activeInHierarchy == false && isForceUpdate_b == false)
            return;

        //按钮是否可用
        bool bIsQuestBtnActive = false;
        bool bIsQuestTipsActive = false;

        if (questId_n < 0)
            questId_n = MainTaskManager.GetInstance().GetCompleteNum();

        //有未完成任务
        if (questId_n >=0 && questId_n < DataManager.instance.dataAI.mainTaskList.Count) {
            bIsQuestBtnActive = true;
            if (DataManager.instance.dataAI.mainTaskList[questId_n].complete == 1)
                bIsQuestTipsActive = true;
        } 

        // Each object is toggled only when its state actually differs, which avoids redundant
        // SetActive calls.
        if (bIsQuestBtnActive != questBtn_tran.gameObject.activeSelf)
            questBtn_tran.gameObject.SetActive(bIsQuestBtnActive);

        if (bIsQuestTipsActive != questTips_tran.gameObject.activeSelf)
            questTips_tran.gameObject.SetActive(bIsQuestTipsActive);
    }

    /// <summary>
    /// 刷新首次充值按钮
    /// </summary>
    public void UpdateFirstPayBtn(int n_index = -1) {
        if (index == n_index)
            LevelUpSuccess(true);
    }

    /// <summary>
    /// en_type is not used; the behaviour matches UpdateFirstPayBtn.
    /// </summary>
    public void UpdateNoviceAndFirstPackageBtn(EnPackageViewType en_type, int n_index) {
        if (index == n_index)
            LevelUpSuccess(true);
    }

    //更新奈尔礼包
    private void OnEachSecondNovicePackage()
    {
        OnSetNoviceTime();
    }
    /// <summary>
    /// Each call takes 60 from the stored remaining time and writes the result back. With 90000 s
    /// left after the subtraction, the label shows 1 day (86400) and 1 hour (3600 of the
    /// remainder). At 0 or less the button is hidden and the repeating invoke of
    /// OnEachSecondNovicePackage is cancelled.
    /// </summary>
    private void OnSetNoviceTime()
    {
        int nTime = DataManager.instance.dataAI.m_packageData.GetNoviceLiftTime() - 60;
        if (nTime > 0)
        {
            int nDay = nTime / (24 * 60 * 60);
            int nHour = (nTime % (24 * 60 * 60)) / 3600;
            string strRemainTime = string.Format("剩余:{0}天{1}小时", nDay, nHour);
            m_labNoviceTime.text = strRemainTime;
        }
        else
        {
            m_tfNovicePackageBtn.gameObject.SetActive(false);
            CancelInvoke("OnEachSecondNovicePackage");
        }

        DataManager.instance.dataAI.m_packageData.SetNoviceLiftTime(nTime);
    }

    /// <summary>
    /// Waits two frames, then clears MainScenePanel.Msp if it exists.
    /// </summary>
    IEnumerator MakeMoneyPanelTop()
    {
        yield return 0;
        yield return 0;
        if (MainScenePanel.Msp)
        {
            MainScenePanel.Msp.Clear();
        }
    }
    
	#endregion
	 /// <summary>
	 /// Set by updateCMsg along with money. Lock type 4 and unknown lock types do not set it, so it
	 /// keeps the previous character's value.
	 /// </summary>
	 DataManager.MoneyType moneyType { get; set; }
	 UILabel cValue{ get; set; }
	 UILabel cLabel{ get; set; }
	 UILabel cCValue{ get; set; }

     /// <summary>
     /// The level button appears only while level is less than ability.Length − 2; with 12 ability
     /// entries, levels up to 9 show a price and level 10 counts as max. When isLock is true, the
     /// price comes from up_diamond, then up_star, then up_RMB, falling back to up_diamond.
     /// </summary>
     void updateCMsg(int index) {
		cCValue.text = CharacterManager.instance.characterList[index].characterConfigData_Ability.explain_base +"\n"+ CharacterManager.instance.characterList[index].characterConfigData_Ability.explain_special;
		cName.text = CharacterManager.instance.characterList[index].characterConfigData.name;
		cLabel.text = CharacterManager.instance.characterList[index].characterConfigData.explain;
        cValue.text = cCValue.text;
		bool isMaxLevel = false;
        //满级别或者最后一级，在XML里末尾加了[100,10000]这是控制等级解锁需要钱的值
        bool bIsRMBLock = false;    //价格是RMB
        if (CharacterManager.instance.characterList[index].level < CharacterManager.instance.characterList[index].characterConfigData.ability.Length - 2)
        {
            levelBtn.SetActive(true);
            // GameObject.Find only returns active objects, so levelBtn is activated first to make
            // these labels findable.
            UISprite levelIco = GameObject.Find("MsgIco").GetComponent<UISprite>();
            UILabel msgLabel = GameObject.Find("LevelLabel").GetComponent<UILabel>();
            //如果解锁
            if (CharacterManager.instance.characterList[index].isLock)
            {
                cSpriteLeft.SetActive(true);
               if(CharacterManager.instance.characterList[index].characterConfigData_Ability.up_diamond != 0)
               {
                    msgLabel.text = 
                        CharacterManager.instance.characterList[index].characterConfigData_Ability.up_diamond.ToString("n0");
                    levelIco.enabled = true;
                    levelIco.spriteName = "icoDiamond";
                    moneyType = DataManager.MoneyType.diamond;
                    money = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_diamond;               
               }       
                else if (CharacterManager.instance.characterList[index].characterConfigData_Ability.up_star != 0)
                {
                    msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_star.ToString("n0");
                    levelIco.enabled = true;
                    levelIco.spriteName = "icoStar";
                    moneyType = DataManager.MoneyType.star;
                    money = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_star;
                }
                else if (CharacterManager.instance.characterList[index].characterConfigData_Ability.up_RMB != 0)
                {
                    msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_RMB.ToString("n0");
                    msgLabel.text += "元";
                    levelIco.enabled = false;
                    moneyType = DataManager.MoneyType.RMB;
                    money = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_RMB;
                    bIsRMBLock = true;
                }
                else {
                    msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_diamond.ToString("n0");
                    levelIco.enabled = true;
                    levelIco.spriteName = "icoDiamond";
                    moneyType = DataManager.MoneyType.diamond;
                    money = CharacterManager.instance.characterList[index].characterConfigData_Ability.up_diamond;               
                }

            }
            //未解锁
            else
            {
                cSpriteLeft.SetActive(false);
                // Lock types: 1 costs stars, 2 diamonds, 3 RMB, 4 shows an item id, and 5 shows
                // the cart count as "current/required", for example "3/10".
                switch (CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_type)
                {
                    case 1:
                            msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_star.ToString("n0");
                            money = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_star;
                            levelIco.enabled = true;
                            levelIco.spriteName = "icoStar";
                            moneyType = DataManager.MoneyType.star;
                        break;
                    case 2:
                        msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_diamond.ToString("n0");
                        levelIco.enabled = true;
                        levelIco.spriteName = "icoDiamond";
                        moneyType = DataManager.MoneyType.diamond;
                        money = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_diamond;
						
                        break;
                    case 3:
                        msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_RMB.ToString("n0");
                        msgLabel.text += "元";
                        levelIco.enabled = false;
                        moneyType = DataManager.MoneyType.RMB;
                        money = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_RMB;
                        bIsRMBLock = true;

                        break;
                    case 4:
                        msgLabel.text = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_item_id.ToString("n0");
                        levelIco.enabled = true;
                        levelIco.spriteName = "icoItem";
                        money = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_item_id;
                        break;
                    case 5:
                        money = CharacterManager.instance.characterList[index].characterConfigData.lockAttr.lock_cart;
                        int nCurCardCount = DataManager.instance.dataAI.m_nCartCount;
                        moneyType = DataManager.MoneyType.cart;
                        msgLabel.text = string.Format("{0}/{1}", nCurCardCount, money);
                        levelIco.enabled = true;
                        levelIco.spriteName = "lb_kapai";

                        
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            isMaxLevel = true;
            cSpriteLeft.SetActive(true);
            levelBtn.SetActive(false);
        }


        //首次充值提示
        bool bIsOpenFisrtTipsOnAndroid = false;
        // The pay tips are shown only for an RMB price, and only when Pay.GetIsOpen("1") reports
        // true.
        bIsOpenFisrtTipsOnAndroid = SdkMgr.GetMgr().Pay.GetIsOpen("1");

        if (m_labPayTips != null)
        {
            if (bIsRMBLock == true)
            {
                m_labPayTips.gameObject.SetActive(bIsOpenFisrtTipsOnAndroid);

                if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
                {
                    m_labPayTips.fontSize = 18;
                    m_labPayTips.color = Color.black;
                }

                //显示多少钱
                m_labPayTips.text = "仅需" + money + "元,点击下方按钮产生扣费,信息费\n由合作方代收,客服热线4001234567";

            }
            else {
                m_labPayTips.gameObject.SetActive(false);
            }
        }

        
        {
            //等级
            Transform tf_rect = panel1.Find("Spr_roldLv");
            UILabel label_lv = tf_rect.Find("Lab_lv").GetComponent<UILabel>();
            UISprite sprite_level = tf_rect.Find("Spr_lv").GetComponent<UISprite>();
            UISprite sprite_max= tf_rect.Find("Spr_max").GetComponent<UISprite>();
            tf_rect.gameObject.SetActive(true);
            if (isMaxLevel == true)
            {
                label_lv.gameObject.SetActive(false);
                sprite_level.gameObject.SetActive(false);
                sprite_max.gameObject.SetActive(true);
            }
            else
            {
                label_lv.gameObject.SetActive(true);
                sprite_level.gameObject.SetActive(true);
                sprite_max.gameObject.SetActive(false);

                // A level below 0 hides the whole level badge; otherwise the badge shows the
                // number.
                int nLevel = (CharacterManager.instance.characterList[index].level);
                if (nLevel < 0)
                {
                    tf_rect.gameObject.SetActive(false);
                }
                else
                {
                    label_lv.text = string.Format("{0}", nLevel);
                    tf_rect.gameObject.SetActive(true);
                }
            }
        }

        updateStar();
	}

    /// <summary>
    /// Three heart sprites created in Awake. updateStar resets all of them on each refresh.
    /// </summary>
    UISprite[] m_sprHp;
    /// <summary>
    /// Grays every heart, then fills the first hp of them; with hp 2, two hearts are filled and the
    /// third stays gray.
    /// </summary>
    void updateStar() {
        int HP = (CharacterManager.instance.characterList[index].characterConfigData.hp);
        for (int i = 0; i < m_sprHp.Length; i++)
        {
            m_sprHp[i].spriteName = "uiPet_grayHart";
        }
        for (int i = 0; i < HP; i++) {
            m_sprHp[i].spriteName = "LeftHeart";
        }
    }


	/// <summary>
	/// First sends an analytics event for the current index: a purchase event when level is −1,
	/// otherwise an upgrade event.
	/// </summary>
	public void ClickLevel(){
		if( CharacterManager.instance.characterList[index].level == -1){
			
			switch(index){
				case 1:
                    DataEyeSDK.instance.CustomEvent("哪鹅飞行员购买", "点击");		
					break;
				case 2:
                    DataEyeSDK.instance.CustomEvent("哪鹅马里奥购买", "点击");
					break;
				case 3:
                    DataEyeSDK.instance.CustomEvent("哪鹅船长购买", "点击");
					break;
				case 4:
                    DataEyeSDK.instance.CustomEvent("哪鹅蝙蝠侠购买", "点击");			
					break;
				case 5:
                    DataEyeSDK.instance.CustomEvent("哪鹅乔巴购买", "点击");		
					break;
				case 6:
                    DataEyeSDK.instance.CustomEvent("哪鹅酋长购买", "点击");			
					break;
				case 7:
                    DataEyeSDK.instance.CustomEvent("哪鹅凹凸曼购买", "点击");				
					break;
				case 8:
                    DataEyeSDK.instance.CustomEvent("哪鹅队长购买", "点击");		
					break;
			}
		}

		if( CharacterManager.instance.characterList[index].level != -1){
			
			switch(index){
				case 0:
                    DataEyeSDK.instance.CustomEvent("哪鹅去去升级", "点击");				
					break;
				case 1:
                    DataEyeSDK.instance.CustomEvent("哪鹅飞行员升级", "点击");				
					break;
				case 2:
                    DataEyeSDK.instance.CustomEvent("哪鹅马里奥升级", "点击");			
					break;
				case 3:
                    DataEyeSDK.instance.CustomEvent("哪鹅船长升级", "点击");		
					break;
				case 4:
                    DataEyeSDK.instance.CustomEvent("哪鹅蝙蝠侠升级", "点击");				
					break;
				case 5:
                    DataEyeSDK.instance.CustomEvent("哪鹅乔巴升级", "点击");				
					break;
				case 6:
                    DataEyeSDK.instance.CustomEvent("哪鹅酋长升级", "点击");					
					break;
				case 7:
                    DataEyeSDK.instance.CustomEvent("哪鹅凹凸曼升级", "点击");					
					break;
				case 8:
                    DataEyeSDK.instance.CustomEvent("哪鹅队长升级", "点击");					
					break;
			}
		}

        //如果解锁并且有等级提升 调起面板
        if (CharacterManager.instance.characterList[index].level != -1 && UIManager.getInstance().isPanelActive("LevelUpPanel") == false)
        {
            LevelUpPanel.isCharT_PetF_b = true;
            LevelUpPanel.index_n = index;
            LevelUpPanel.OpenPanel();
            return;
        }
        if (moneyType == DataManager.MoneyType.RMB)
        {
            // Tells the pay SDK whether this is a level-up (level above −1) or a first purchase.
            bool bIsUpliftLevel = false;
            if (CharacterManager.instance.characterList[index].level > -1)
                bIsUpliftLevel = true;
            // RMB goes through SdkMgr.Pay, with LevelUpSuccessOnAndroid as the callback. The
            // method returns before the click sound.
            SdkMgr.GetMgr().Pay.Pay("character", bIsUpliftLevel, index, money, LevelUpSuccessOnAndroid, string.Empty);
            return;

        }else
        if (MoneyPanel.instance.updateUIMoney(moneyType, -money))
        {
            LevelUpSuccess();
                
            DataManager.instance.SaveData();
        }
        Sound.getInstance().Play("voice_click");
    }

    /// <summary>
    /// Adapter with no parameters, so the pay callback runs LevelUpSuccess with b_haveAddLevel
    /// false.
    /// </summary>
    public void LevelUpSuccessOnAndroid() {
        LevelUpSuccess();
    }
    
    /// <summary>
    /// 等级升级
    /// </summary>
    /// <param name="b_haveAddLevel">等级是否已经提升过</param>
    public void LevelUpSuccess(bool b_haveAddLevel = false) {
        bool bIsFirstBuy = false;
        // bIsFirstBuy is captured before upLevel changes the level; it later chooses the purchase
        // effect over the level-up effect.
        if(CharacterManager.instance.characterList[index].level == -1){
            bIsFirstBuy = true;

            if (moneyType == DataManager.MoneyType.star) {
                DataEyeSDK.instance.lostStar("星星购买角色", money);
            } else if (moneyType == DataManager.MoneyType.diamond) {
                DataEyeSDK.instance.lostDiamond("钻石购买角色", money);
            }


            switch (index)
            {
                case 1:
                    DataEyeSDK.instance.CustomEvent("哪鹅飞行员购买", "购买成功");
                    break;
                case 2:
                    DataEyeSDK.instance.CustomEvent("哪鹅马里奥购买", "购买成功");
                    break;
                case 3:
                    DataEyeSDK.instance.CustomEvent("哪鹅船长购买", "购买成功");
                    break;
                case 4:
                    DataEyeSDK.instance.CustomEvent("哪鹅蝙蝠侠购买", "购买成功");
                    break;
                case 5:
                    DataEyeSDK.instance.CustomEvent("哪鹅乔巴购买", "购买成功");
                    break;
                case 6:
                    DataEyeSDK.instance.CustomEvent("哪鹅酋长购买", "购买成功");
                    break;
                case 7:
                    DataEyeSDK.instance.CustomEvent("哪鹅凹凸曼购买", "购买成功");
                    break;
                case 8:
                    DataEyeSDK.instance.CustomEvent("哪鹅队长购买", "购买成功");
                    break;
            }
            DataEyeSDK.instance.onChargeOnlySuccess(money, "手机充值");

            Sound.getInstance().Play("voice_unlock");
        }else{

            if (moneyType == DataManager.MoneyType.star)
            {
                DataEyeSDK.instance.lostStar("星星升级角色", money);
            }
            else if (moneyType == DataManager.MoneyType.diamond)
            {
                DataEyeSDK.instance.lostDiamond("钻石升级角色", money);
            }


            switch (index)
            {
                case 0:
                    DataEyeSDK.instance.CustomEvent("哪鹅去去升级", "升级成功");
                    break;
                case 1:
                    DataEyeSDK.instance.CustomEvent("哪鹅飞行员升级", "升级成功");
                    break;
                case 2:
                    DataEyeSDK.instance.CustomEvent("哪鹅马里奥升级", "升级成功");
                    break;
                case 3:
                    DataEyeSDK.instance.CustomEvent("哪鹅船长升级", "升级成功");
                    break;
                case 4:
                    DataEyeSDK.instance.CustomEvent("哪鹅蝙蝠侠升级", "升级成功");
                    break;
                case 5:
                    DataEyeSDK.instance.CustomEvent("哪鹅乔巴升级", "升级成功");
                    break;
                case 6:
                    DataEyeSDK.instance.CustomEvent("哪鹅酋长升级", "升级成功");
                    break;
                case 7:
                    DataEyeSDK.instance.CustomEvent("哪鹅凹凸曼升级", "升级成功");
                    break;
                case 8:
                    DataEyeSDK.instance.CustomEvent("哪鹅队长升级", "升级成功");
                    break;
            }
            DataEyeSDK.instance.onChargeOnlySuccess(money, "手机充值");

            Sound.getInstance().Play("voice_lvup");
        }
		// The level rises only while level + 1 is less than ability.Length. With 12 entries and
		// level 11, the check fails, but the effects below still run.
		if(CharacterManager.instance.characterList[index].level+1<CharacterManager.instance.characterList[index].characterConfigData.ability.Length)
        {
            if (b_haveAddLevel == false)
            {
                // Level −1 becomes 0 here, which is what unlocks a bought character.
                CharacterManager.instance.upLevel(index, CharacterManager.instance.characterList[index].level + 1);
            }
            updateCMsg(index);
            updateStartBtn();
        }
        updateNowCharacterId();
        AchieveManager.instance.JudgeUIAchieveComplete();

        MainTaskManager.GetInstance().JudgeUIComplete();

        // Re-applied after the level change, so the tier effect and skin match the new level.
        OnUpdateLvEffect(index);
        OnUpdateLvSkin(index);
		if(bIsFirstBuy){
			StartCoroutine(showEffect_goumai());
		}else{
			StartCoroutine(showEffect_shengji());
		}


        if (m_labPayTips != null && m_labPayTips.gameObject.active == true)
            m_labPayTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes a pooled Effect_shengji, or instantiates the prefab when the pool has none, and places
    /// it at EffectPos's world position. After 1 s it is returned to the pool under its name.
    /// </summary>
    IEnumerator showEffect_shengji() {
        Transform target = transform.Find("CharacterViewSprite/EffectPos").GetComponent<Transform>();
        string eName = "Effect_shengji";
        string path ="prefab/"+ eName;

        if(ResourceHelper.Load(path,"prefab")!=null){
			GameObject effectA = ObjectPool.GetInstance().Get (eName); 
			if (effectA == null) {
	            effectA = (GameObject)Instantiate(ResourceHelper.Load(path,"prefab"));
	        }
            effectA.transform.localPosition = target.transform.position;
            effectA.transform.localScale = Vector3.one;
			effectA.name = eName;  	       
            yield return new WaitForSeconds(1);
            ObjectPool.GetInstance().Add(effectA.name, effectA);
        }
    }
       
    /// <summary>
    /// Same flow as showEffect_shengji, using the goumai_guang prefab.
    /// </summary>
    IEnumerator showEffect_goumai() {
        Transform target = transform.Find("CharacterViewSprite/EffectPos").GetComponent<Transform>();
        string eName = "goumai_guang";
        string path ="prefab/"+ eName;

        if(ResourceHelper.Load(path,"prefab")!=null){
			GameObject effectA = ObjectPool.GetInstance().Get (eName); ;

            if(effectA == null) {
	            effectA = (GameObject)Instantiate(ResourceHelper.Load(path,"prefab"));
	        }
            effectA.transform.localPosition = target.transform.position;
            effectA.transform.localScale = Vector3.one;
			effectA.name = eName;
            yield return new WaitForSeconds(1);
            ObjectPool.GetInstance().Add(effectA.name, effectA);
        }
    }


    /// <summary>
    /// The local levelBtn hides the field of the same name. When isLock is true, nowID is set to
    /// this index and the button shows "upLevel"; otherwise it shows "buy".
    /// </summary>
    public void updateStartBtn() {
        UIButton levelBtn = transform.Find("Panel1/LevelButton").GetComponent<UIButton>();
        UIButton nextBtn = transform.Find("Panel1/NextButton").GetComponent<UIButton>();
        if(CharacterManager.instance.characterList[index].isLock){
            CharacterManager.instance.nowID = index;
			levelBtn.normalSprite = "upLevel";
        }else{
			levelBtn.normalSprite = "buy";
        }

    }

	public  void updateNowCharacterId(){
		CharacterManager.instance.nowID = index;
	}

    /// <summary>
    /// When isLock is true and hearts remain, the game starts (after the heart animation if
    /// HeartPanel exists), and a task-begin event is sent for each daily quest. With no hearts,
    /// MissionBuyHeartPanel is opened and immediately closed through its close handler, then the
    /// resource package view opens. Otherwise ClickLevel runs.
    /// </summary>
    public void ClickStartGame(){
        if( CharacterManager.instance.characterList[index].isLock){
            if (DataManager.instance.dataAI.m_heartData.GetHeartCount() > 0)
            {
                if (HeartPanel.GetInstance())
                {
                    if (!HeartPanel.GetInstance().active)
                    {
                        HeartPanel.GetInstance().gameObject.SetActive(true);
                    }

                    //播放动画
                    Vector3 v3_targetPos = transform.FindChild("Panel2/btn/StartButton").position;
                    // OnBeginPlayGame runs as the animation's callback, so the scene switch waits
                    // for the heart animation.
                    HeartPanel.GetInstance().OnPlayHeardAction(v3_targetPos, OnBeginPlayGame);
                }
                else {
                    OnBeginPlayGame();
                }

                //统计监控任务开始
                for (int i = 0; i < DataManager.instance.dataAI.dayQuestList.Count; ++i)
                {
                    DataEyeSDK.instance.TaskBegin(DataManager.instance.dataAI.dayQuestList[i].xmlConfigData.name, DCTaskType.DC_Daily);
                }
			}else{
                UIManager.getInstance().activePanel("MissionBuyHeartPanel", true, false);
                GameObject go_missionBuy = UIManager.getInstance().GetUIByName("MissionBuyHeartPanel");
                go_missionBuy.GetComponent<MissionBuyHeartPanel>().OnClickCloseBtn();

                PackageControl.GetInstance().OpenPackageView(EnPackageViewType.ResourcePackage, true);
            }
        }else{
            ClickLevel();
        }
        updateStartBtn();
        Sound.getInstance().Play("voice_paylove");
    }

    /// <summary>
    /// character_id is taken from nowID, which updateStartBtn set to this index. A heart is spent
    /// only after StartGame has been called.
    /// </summary>
    private void OnBeginPlayGame() {
        Sound.getInstance().StopAllSounds();
        UIManager.getInstance().activePanel("CharacterListPanel", false, false);
        // Clears the "Effects-goumai" pool before the scene changes.
        ObjectPool.GetInstance().Clear("Effects-goumai");
        //开始跳转场景，进入关卡
        SceneControl.Instance.SetSceneName(DataManager.instance.dataAI.SceneID);
        SceneControl.Instance.StartGame();
        //跑步次数
        DataManager.instance.dataAI.all_runNum++;
        DataManager.instance.dataAI.m_mainTaskData.runNum++;


        //可能出现新手村和新手礼包先后更改character_id的情况
        DataManager.instance.dataAI.character_id = CharacterManager.instance.nowID;
        //体力消耗
        DataManager.instance.dataAI.m_heartData.UseOneHeart();
        if (HeartPanel.GetInstance() && HeartPanel.GetInstance().active)
            HeartPanel.GetInstance().gameObject.SetActive(false);
    }
    
    public override void activePanel()
    {
        base.activePanel();
        // Called each time the panel is activated.
        ReturnKeyCallback.setIsRunning(false);
    }

    public override void deactivePanel()
    {
		base.deactivePanel();
        deinitCharacterList();
        
    }


    void deinitCharacterList()
    {
        
    }

    /// <summary>
    /// Deactivates this panel through UIManager, using the GameObject's name.
    /// </summary>
    public void close() {
        UIManager.getInstance().activePanel(this.transform.name, false, false);
    }


    public void ShowPanel2(){
    	// This check reads DataManager.dataAI.characterList, not CharacterManager's list. When
    	// isLock is false it opens UnLockTipsPanel and returns without leaving Panel1.
    	if(DataManager.instance.dataAI.characterList[index].isLock){
            panel1.gameObject.SetActive(false);
            panel2.gameObject.SetActive(true);
            MoneyPanel.instance.ShowBtnBar(false);
		}else{
            string tp_pp = "UnLockTipsPanel";
			UIManager.getInstance().activePanel(tp_pp, true);
            accessName = tp_pp;

            Sound.getInstance().Play("voice_click");
            return;
		}

        if (DataManager.instance.dataAI.SceneID==1) {
            transform.FindChild("Panel2/MapBg1").gameObject.SetActive(true);
            transform.FindChild("Panel2/MapBg2").gameObject.SetActive(true);
        }else {
            transform.FindChild("Panel2/MapBg2").gameObject.SetActive(true);
            transform.FindChild("Panel2/MapBg1").gameObject.SetActive(true);
        }
        Sound.getInstance().Play("voice_click");
    }

    /// <summary>
    /// Returns to browsing and gives OnRandOneCharacter its chance to center a random character.
    /// </summary>
    public void ShowPanel1() {
        panel2.gameObject.SetActive(false);
        panel1.gameObject.SetActive(true);
        OnRandOneCharacter();
        m_goBookFinger.SetActive(false);
        MoneyPanel.instance.ShowBtnBar(true);
        Sound.getInstance().Play("voice_click");
    }
    public void ShowMissionPanel()
    {
        UIManager.getInstance().activePanel("MainMissionPanel", true);
        UIManager.getInstance().activePanel("CharacterListPanel", false);
        accessName = "MainMissionPanel";

        Sound.getInstance().Play("voice_click");
    }

    /// <summary>
    /// Opens the login award panel on top without hiding this panel, and records it so BackBtnEvent
    /// can close it.
    /// </summary>
    public void ShowLoginAwardPanel() {
        UIManager.getInstance().activePanel("LoginAwardPanel", true);

        accessName = "LoginAwardPanel";

        Sound.getInstance().Play("voice_click");
    }

    /// <summary>
    /// Same pattern as ShowLoginAwardPanel: MainQuestPanel opens over this panel and is recorded in
    /// accessName.
    /// </summary>
    public void ShowMainQuestPanel()
    {
        string accessName_temp = "MainQuestPanel";
        UIManager.getInstance().activePanel(accessName_temp, true);

        accessName = accessName_temp;

        Sound.getInstance().Play("voice_click");
    }

}
