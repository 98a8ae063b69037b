/*
 * Runs the pet selection panel. On startup it asks ResourceHelper for two copies of every pet
 * model in PetManager: one for the main carousel, which is also stored in petList, and one for a
 * small grid. It then centers the main carousel on the index given to SetCenterIndex and builds
 * scroll-indicator dots. Each time centering finishes, onFinished stores the centered pet's index
 * in currentPet and refreshes the lock or upgrade buttons, stars, level, name and descriptions
 * from PetManager. The unlock or upgrade button either spends stars or diamonds through MoneyPanel
 * or starts a real-money payment through SdkMgr. PaySuccess then raises the pet's level, refreshes
 * the panel and saves. SetCenterIndex has to be called before Start resumes from its first yield.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class PetPanel : PanelBase 
{
    /// <summary>
    /// Assigned in Awake, so it points at the panel that woke most recently.
    /// </summary>
    public static PetPanel instance = null;

    /// <summary>
    /// Pet count from PetManager.petList, read once in Start and used as the bound for initPetList.
    /// </summary>
    private int count;
    private UIGrid list;
    private UIGrid buttonList;
    /// <summary>
    /// Index, into both PetManager.instance.petList and petList, of the pet the main carousel is
    /// centered on. onFinished overwrites it with the centered object's index.
    /// </summary>
    private int currentPet;
    private int mStar;
    private int mDiamond;
    private int mRMB;
    private UIButton btnLeft;
    private UIButton btnRight;
    /// <summary>
    /// Pet index that Start centers on; it stays 0 unless SetCenterIndex is called. It has to be a
    /// valid petList index.
    /// </summary>
    private int m_nCenterIndex;
    /// <summary>
    /// PetValue components of main-grid children named Pet0 to Pet9, filled in Start. A null entry
    /// ends the scan in onFinished.
    /// </summary>
    private PetValue[] m_gPetValue;
    private UILabel m_labPayTips;
    /// <summary>
    /// Container of indicator dots; its child Spr_pot_0 is the template cloned for the other dots.
    /// </summary>
    private Transform m_tfScrollPoint;
    /// <summary>
    /// Marker that is moved on top of the dot for the centered pet.
    /// </summary>
    private Transform m_tfCurScrollPot;
    /// <summary>
    /// Static, so the count carries across panel instances and adds one per Awake.
    /// </summary>
    private static int m_nPenPackageTimes;
    private UICenterOnChild uiCenterOnChild;
    private Transform highLightBtn;
    /// <summary>
    /// Currency and amount of the pending unlock or upgrade. intimacyType or intimacyBtnClick sets
    /// them, and PaySuccess reports up_num as the charge amount.
    /// </summary>
    private DataManager.MoneyType up_type;
    private int up_num;
    private UILabel nextLabel;

    /// <summary>
    /// Price icon and price label inside the unlock button, filled by lockType and intimacyType.
    /// </summary>
    UISprite currIcon_spr { get; set; }  
    UILabel currNum_lab { get; set; }  

    GameObject unLockBtn { get; set; }
    GameObject lockOnIco { get; set; }

    private List<UILabel> currentPetText = new List<UILabel>();  
    /// <summary>
    /// Two labels, NextGrid/PetData0 and PetData1, found in Start; updatePetData writes the pet's
    /// two descriptions into them.
    /// </summary>
    private List<UILabel> nextPetText = new List<UILabel>();
    /// <summary>
    /// Main-carousel model objects kept at their pet index. A slot stays null until that model's
    /// load callback runs.
    /// </summary>
    private List<GameObject> petList = new List<GameObject>();
    /// <summary>
    /// Shadow objects in the order their loads finished; Update pairs entry i with petList[i].
    /// </summary>
    private List<GameObject> shadowList = new List<GameObject>();

    string urlCurrentGrid = "CenterWindow/CurrentGrid/PetData";  
    string urlNextGrid = "CenterWindow/NextGrid/PetData";

    Transform lockBtnSpr_tran { get; set; }
    Transform unLockBtnSpr_tran { get; set; }
    Transform bringSpr_tran { get; set; }
    Transform isBringSpr_tran { get; set; }

	void Awake()
    {
        instance = this;
        // Every path below has to exist in the panel hierarchy; if a child is missing, Find
        // returns null and the chained call throws.
        unLockBtn = transform.FindChild("CenterWindow/UnLockButton").gameObject;
        lockBtnSpr_tran = unLockBtn.transform.FindChild("LockBtn_ico");
        unLockBtnSpr_tran = unLockBtn.transform.FindChild("UnLockBtn_ico");
        lockOnIco = transform.FindChild("CenterWindow/LockOn").gameObject;
        nextLabel = transform.FindChild("CenterWindow/NextLabel").GetComponent<UILabel>();
        btnLeft = transform.FindChild("CenterWindow/Button_L").GetComponent<UIButton>();
        btnRight = transform.FindChild("CenterWindow/Button_R").GetComponent<UIButton>();
        currIcon_spr = unLockBtn.transform.FindChild("UnLockLabel/UnLockIco").GetComponent<UISprite>();
        currNum_lab = unLockBtn.transform.FindChild("UnLockLabel").GetComponent<UILabel>();
        bringSpr_tran = transform.FindChild("CenterWindow/BringSpr_btn");
        isBringSpr_tran = bringSpr_tran.FindChild("IsBring_spr");
        list = transform.FindChild("CenterWindow/PetViewSprite/PetScrollView/PetGrid").GetComponent<UIGrid>();

        m_labPayTips = transform.Find("CenterWindow/UnLockButton/Lab_tips").GetComponent<UILabel>();
        m_tfScrollPoint = transform.Find("Scroll_point/Container");
        m_tfCurScrollPot = m_tfScrollPoint.Find("Spr_curPoint");

		
		//记录宠物面板打开次数  
        m_nPenPackageTimes++;  
        // Fires on every fifth Awake. For example, counts 5 and 10 open the child package view,
        // while 6 to 9 do not.
        if ( m_nPenPackageTimes % 5 == 0 )  
        {  
            PackageControl.GetInstance().OpenPackageView( EnPackageViewType.ChildPackage, false );//第5次打开时弹出背包物品
        }
	}

    // 界面激活
    public override void activePanel()
    {
        base.activePanel();

    }

    // ui关闭
    public override void deactivePanel()
    {
        base.deactivePanel();
    }

    void OnEnable()
    {
    }
    //初始化界面中间位置,1金手指2太兽3石头，由外部开启宠物界面时指定.MAX
    public void SetCenterIndex(int n_index)
    {
        // Only stores the index; Start reads it after its first yield to choose the pet to center
        // on.
        m_nCenterIndex = n_index;
    }

    IEnumerator Start()
    {
        count = PetManager.instance.petList.Count;

		// Queues both model loads for every pet and sets up the buttons for pet 0.
		initPetList();

        for(int i = 0; i< 2; i++)
		{
            // Found by a scene-wide search rather than under this panel's transform.
            UILabel nextPetTextTemp = GameObject.Find("NextGrid/PetData"+i).GetComponent("UILabel") as UILabel;
            nextPetText.Add(nextPetTextTemp);
		}

        // Waits one frame before enabling the grid and centering. By then petList[m_nCenterIndex]
        // must be filled, or the index or transform access below throws.
        yield return 0;
        list.enabled = true;

        uiCenterOnChild = list.GetComponent<UICenterOnChild>();
        uiCenterOnChild.enabled = true;

        // Hooked up before CenterOn, so the first centering also runs the full refresh in
        // onFinished.
        uiCenterOnChild.onFinished = onFinished;
        uiCenterOnChild.CenterOn(petList[m_nCenterIndex].transform);

        // Creates one shadow per petList slot that exists at this moment.
        createShadow();

        int n_count = 0;
        m_gPetValue = new PetValue[10];
        // Scans at most ten children and stops at the first missing name. Children without
        // PetValue are skipped but still count as a dot index. For example, Pet0 to Pet5 all
        // carrying PetValue give n_count 6 and dots 0 to 5.
        for (int i = 0; i < 10; i++ )
        {
            Transform tf_temp = uiCenterOnChild.gameObject.transform.Find("Pet" + i);
            if( tf_temp == null)
            {
                break;
            }
            PetValue petValue_temp = tf_temp.GetComponent<PetValue>();
            if (petValue_temp != null)
            {
                m_gPetValue[i] = petValue_temp;

                CreateScrollPoints( i );
                n_count++;
            }
        }
        //需要动态操作滑动指示点的坐标 创建
        SetScrollPointsPos( n_count );
    }

    //创建滑动指示点，0为第一个创建
    void CreateScrollPoints( int n_index )
    {
        // Index 0 uses the existing template dot. Later dots are clones placed 27 units apart, so
        // dot 3 sits at x = 81.
        if (n_index > 0)
        {
            GameObject g_point = Instantiate( m_tfScrollPoint.Find( "Spr_pot_0" ).gameObject) as GameObject;
            
            g_point.transform.parent = m_tfScrollPoint; 
            g_point.transform.name = "Spr_pot_" + n_index;
            g_point.transform.localPosition = new Vector3( n_index * 27.0f, 0, 0);

            g_point.transform.localScale = Vector3.one;
        }
    }

    //需要动态操作滑动指示点的坐标
    void SetScrollPointsPos( int n_pointCount )
    {
        // With one dot or none, the container stays where it is.
        if (n_pointCount <= 1)
        {
            return;
        }

        Vector3 v3_temp = m_tfScrollPoint.localPosition;
        // Shifts left relative to the current position, so it is applied once, from Start. For
        // example, with 4 dots the shift is -54 + 13.5 = -40.5, which puts the dots at -40.5,
        // -13.5, 13.5 and 40.5.
        v3_temp.x -= 27 * (n_pointCount / 2f);

        if( n_pointCount % 2 == 0 )
        {
            v3_temp.x += 13.5f;
        }

        m_tfScrollPoint.localPosition = v3_temp;
    }

    void SetCurScrollPotPos( int n_index )
    {
        if (m_tfScrollPoint != null && m_tfCurScrollPot != null)
        {
            // The dot is looked up by pet index; if no dot has that name, the marker stays where
            // it was.
            Transform tf_temp = m_tfScrollPoint.Find("Spr_pot_" + n_index);
            if (tf_temp != null)
            {
                m_tfCurScrollPot.localPosition = tf_temp.localPosition;
            }
        }
    }

    //界面打开监听状态
    public void onFinished()
    {
        // The centered object must carry a PetValue; addPet adds one to every main-grid copy.
        currentPet = uiCenterOnChild.centeredObject.GetComponent<PetValue>().index;


        // Tells the centered pet to start its standby routine and stops it on all the others. The
        // first empty slot ends the loop.
        for (int i = 0; i < m_gPetValue.Length; i++ )
        {
            PetValue petValue_temp = m_gPetValue[i];
            if (petValue_temp == null)
            {
                break;
            }
            if( petValue_temp.index == currentPet )
            {
                petValue_temp.OnCenterDo();
            }
            else
            {
                petValue_temp.OnNotCenterDo();
            }
        }
        // Refresh order: buttons and prices first, then stars and level, then name and
        // descriptions, then the indicator dot.
        isLocking(currentPet);
        updateIntimacy();
        updatePetData(currentPet);
        SetCurScrollPotPos(currentPet);
    }

    void initPetList()
    {
        for (int i = 0; i < count; i++)
        {
            // Called with false only to get the model path and set the bring button, without
            // touching the lock or price widgets.
            addPet(i, isLocking(i, false));
        }
        // Sets up the lock, price and arrow widgets for pet 0 until the first centering replaces
        // them.
        isLocking(0);//默认执行
    }

    void initShowPetIndex()//默认加载index1
    {
        int showPetIndex = 1;
        // Centers on pet 1 and refreshes its lock widgets right away, without waiting for
        // onFinished.
        uiCenterOnChild.CenterOn(petList[showPetIndex].transform);
        currentPet = showPetIndex;
        isLocking(showPetIndex);
    }

    string isLocking(int currentPet, bool isNeedUpdateTips_b = true)
    {
        string petName_str;
        // A pet with isLock true is treated as owned: the lock overlay is hidden and intimacyType
        // shows the upgrade cost. Otherwise the lock overlay and the unlock price from lockType
        // are shown. Both branches return the same resource path.
        if (PetManager.instance.petList[currentPet].isLock)
        {
         petName_str = "Pet/" + PetManager.instance.petList[currentPet].petConfigData.model;
            if (isNeedUpdateTips_b)
            {
                lockOnIco.SetActive(false);
                setObjEnable(lockBtnSpr_tran.gameObject, false);
                setObjEnable(unLockBtnSpr_tran.gameObject, true);
                intimacyType(currentPet);
            }
        }
        else
        {
         petName_str = "Pet/" + PetManager.instance.petList[currentPet].petConfigData.model;
            if (isNeedUpdateTips_b)
            {
                lockOnIco.SetActive(true);
                setObjEnable(lockBtnSpr_tran.gameObject, true);
                setObjEnable(unLockBtnSpr_tran.gameObject, false);
                setObjEnable(unLockBtn, true);
                lockType(currentPet);
            }
        }

        if( isNeedUpdateTips_b )
        {
            setArrowIsEnable(currentPet);
        }
        // Runs even when the tips are skipped, so every call from initPetList also sets the bring
        // button; the last call decides its state.
        updateIsBringPet(PetManager.instance.petList[currentPet].isLock, isBringPet(currentPet)); // 行为操作
        return petName_str;
    }

    void lockType(int i)
    {
        UISprite __icon = currIcon_spr;
        UILabel __currNum = currNum_lab;
        bool isRmbPay = false;
        // 1 is priced in stars, 2 in diamonds and 3 in real money (no icon, amount in yuan). 4
        // shows the item count twice, as "n/n". Any other value leaves the icon and label as they
        // were.
        switch (PetManager.instance.petList[i].petConfigData.lockAttr.lock_type)
        {
            case 1:
                __icon.gameObject.SetActive(true);
                __icon.spriteName = "icoStar";
                __currNum.text = PetManager.instance.petList[i].petConfigData.lockAttr.lock_star.ToString();
                break;
            case 2:
                 __icon.gameObject.SetActive(true);
                __icon.spriteName = "icoDiamond";
               __currNum.text = PetManager.instance.petList[i].petConfigData.lockAttr.lock_diamond.ToString();
                break;
            case 3:
                __icon.gameObject.SetActive(false);
                __currNum.text = PetManager.instance.petList[i].petConfigData.lockAttr.lock_RMB.ToString() + "元";
                isRmbPay = true;
                break;
            case 4:
                __icon.gameObject.SetActive(true);
                __icon.spriteName = "icoItem";
                string currItemMessageStr = PetManager.instance.petList[i].petConfigData.lockAttr.lock_item_num.ToString() + "/" + PetManager.instance.petList[i].petConfigData.lockAttr.lock_item_num.ToString();
                __currNum.text = currItemMessageStr;
                break;
            default:
                break;
        }

        bool isTbo = false;
        // The payment SDK's open flag for "1" decides whether the payment tip is shown, and it
        // only matters for real-money unlocks.
        isTbo = SdkMgr.GetMgr().Pay.GetIsOpen("1");

        if( m_labPayTips != null )
        {
            if( isRmbPay )
            {
                m_labPayTips.gameObject.SetActive(isTbo);
                // For one payment type the tip switches to an 18-point black font.
                if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
                {
                    m_labPayTips.fontSize = 18;
                    m_labPayTips.color = Color.black;
                }
                m_labPayTips.text = "仅需" + PetManager.instance.petList[i].petConfigData.lockAttr.lock_RMB + "元,点击下方按钮产生扣费,信息费\n由合作方代收,客服热线4000000000";
            }
            else
            {
                m_labPayTips.gameObject.SetActive(false);
            }
        }
    }

    void setArrowIsEnable(int index_n)
    {
        // At the last index only the left arrow shows, at index 0 only the right one, and in
        // between both.
        if (index_n >= PetManager.instance.petList.Count - 1)
        {
            setObjEnable(btnLeft.gameObject, true);
            setObjEnable(btnRight.gameObject, false);
        }
        else if (index_n <= 0)
        {
            setObjEnable(btnLeft.gameObject, false);
            setObjEnable(btnRight.gameObject, true);
        }
        else
        {
            setObjEnable(btnLeft.gameObject, true);
            setObjEnable(btnRight.gameObject, true);
        }
    }

    void setObjEnable(GameObject obj, bool isEnable_b)
    {
        // SetActive is only called when the state actually changes.
        if (obj.activeSelf != isEnable_b)
        {
            obj.SetActive(isEnable_b);
        }
    }

    void updateIsBringPet(bool isShow_b, bool isBring_b)
    {
        // If the pet is not owned, the whole bring button is hidden; otherwise the button shows
        // and its check mark follows isBring_b.
        if( !isShow_b )
        {
            setObjEnable(bringSpr_tran.gameObject, false);
            return;
        }

        setObjEnable(bringSpr_tran.gameObject, true);
        setObjEnable(isBringSpr_tran.gameObject, isBring_b);
    }

    bool isBringPet(int id_n)
    {
        // A pet counts as brought when its id matches PetManager.instance.nowID.
        if (PetManager.instance.petList[id_n].id == PetManager.instance.nowID)
        {
            return true;
        }

        return false;
    }

    public void TouchBringCallback() 
    {
        // If the pet is already brought, the method returns early: nothing is saved and no sound
        // plays.
        if (isBringPet(currentPet))
        {
            return;
        }

        PetManager.instance.nowID = PetManager.instance.petList[currentPet].id;

        DataManager.instance.SaveData();
        updateIsBringPet(true, true);//updateUI
        Sound.getInstance().Play("voice_click");//播放音乐
    }

    void intimacyType(int i)
    {
        // Looked up again on every call, under the intimacy button.
        UISprite currSpr = transform.FindChild("CenterWindow/IntimacyButton/IntimacyLabel/IntimacyIco").GetComponent<UISprite>();
        UILabel currNum = transform.FindChild("CenterWindow/IntimacyButton/IntimacyLabel").GetComponent<UILabel>();

        // At or above the top level (ability.Length - 1) the cost shows as "0".
        if (PetManager.instance.petList[currentPet].level >= (PetManager.instance.petList[currentPet].petConfigData.ability.Length - 1)) // 如果宠物等级大于或等于最大值
        {
            currNum.text = "0"; // "元宝/铜板流行度亲密度都改为0以及箭头弹起:修改箭头弹起问题"
        }
        else
        {
            // Diamonds win if nonzero, then stars, and otherwise diamonds at 0. For example,
            // up_diamond 0 and up_star 30 give star and 30.
            if (PetManager.instance.petList[i].petConfigData_Ability.up_diamond != 0)
            {
                up_type = DataManager.MoneyType.diamond;
                up_num = PetManager.instance.petList[i].petConfigData_Ability.up_diamond;
                currSpr.spriteName = "icoDiamond";
                currNum.text = PetManager.instance.petList[i].petConfigData_Ability.up_diamond.ToString();
            }
            else if (PetManager.instance.petList[i].petConfigData_Ability.up_star != 0)
            {
                up_type = DataManager.MoneyType.star;
                up_num = PetManager.instance.petList[i].petConfigData_Ability.up_star;
                currSpr.spriteName = "icoStar";
                currNum.text = PetManager.instance.petList[i].petConfigData_Ability.up_star.ToString();
            }
            else if (PetManager.instance.petList[i].petConfigData_Ability.up_diamond == 0)
            {
                up_type = DataManager.MoneyType.diamond;
                up_num = PetManager.instance.petList[i].petConfigData_Ability.up_diamond;
                currSpr.spriteName = "icoDiamond";
                currNum.text = PetManager.instance.petList[i].petConfigData_Ability.up_diamond.ToString();
            }
        }

        // The unlock button only shows while the level is below ability.Length - 2, and then
        // copies this cost. For example, with 6 entries, levels 0 to 3 show it and level 4 hides
        // it.
        if (PetManager.instance.petList[i].level < (PetManager.instance.petList[i].petConfigData.ability.Length - 2))
        {
            setObjEnable(unLockBtn, true);
            currNum_lab.text = currNum.text;
            currIcon_spr.spriteName = currSpr.spriteName;
        }
        else
        {
            setObjEnable(unLockBtn, false);
        }

        updateIntimacy();
    }

    IEnumerator showUnLockEffect()
    {
        Transform tra = transform.Find("CenterWindow/LockOn").GetComponent<Transform>();
        string eName = "Effect_jiesuo";
        string path = "prefab/" + eName;

        // If the prefab does not load, no effect is shown. The effect is placed at the LockOn
        // world position and destroyed after half a second.
        if (ResourceHelper.Load(path, "prefab") != null)
        {
            GameObject effectA = Instantiate(ResourceHelper.Load(path, "prefab")) as GameObject;
            effectA.transform.localPosition = tra.transform.position;
            effectA.transform.localScale = Vector3.one;
            yield return new WaitForSeconds(0.5f);
            Destroy(effectA);
        }
    }

    public void intimacyBtnClick()
    {
        Sound.getInstance().Play("voice_click");  //按鈕播放音乐
        PetXmlConfigData PetCoinfigData = PetManager.instance.petList[currentPet];
        if (currentPet == 5) // 安吉拉
        {
            // Sends a custom analytics event when pet 5 is clicked.
            DataEyeSDK.instance.CustomEvent("安吉拉", "点击");
        }      

        // For a pet that is not owned, the price comes from lock_type. Type 4 only logs and
        // returns. An unknown type keeps the up_type and up_num left from an earlier call.
        if (!PetCoinfigData.isLock)
        {
            switch (PetCoinfigData.petConfigData.lockAttr.lock_type)
            {
                case 1:
                    up_type = DataManager.MoneyType.star;
                    up_num = PetCoinfigData.petConfigData.lockAttr.lock_star;
                    break;
                case 2:
                    up_type = DataManager.MoneyType.diamond;
                    up_num = PetCoinfigData.petConfigData.lockAttr.lock_diamond;
                    break;
                case 3:
                    up_type = DataManager.MoneyType.RMB;
                    up_num = PetCoinfigData.petConfigData.lockAttr.lock_RMB;
                    break;
                case 4:
                    Debug.Log("道具解锁");
                    return;
                default:
                    break;
            }
        }
        else if ((PetCoinfigData.level) < (PetCoinfigData.petConfigData.ability.Length - 1))
        { 
            // The first click only opens LevelUpPanel for this pet. The purchase below only runs
            // when that panel is already active.
            if( !UIManager.getInstance().isPanelActive("LevelUpPanel") )
            {
                LevelUpPanel.isCharT_PetF_b = false;
                LevelUpPanel.index_n = currentPet;
                LevelUpPanel.OpenPanel();
                return;
            }

            // Checks in order: diamonds, then stars, then real money. If all three are zero, it
            // logs and stops.
            if (PetCoinfigData.petConfigData_Ability.up_diamond != 0)
            {
                up_type = DataManager.MoneyType.diamond;
                up_num = PetCoinfigData.petConfigData_Ability.up_diamond;
            }
            else if (PetCoinfigData.petConfigData_Ability.up_star != 0)
            {
                up_type = DataManager.MoneyType.star;
                up_num = PetCoinfigData.petConfigData_Ability.up_star;
            }
            else if (PetCoinfigData.petConfigData_Ability.up_RMB != 0)
            {
                up_type = DataManager.MoneyType.RMB;
                up_num = PetCoinfigData.petConfigData_Ability.up_RMB;
            }
            else
            {
                Debug.Log("没有这种货币类型");
                return;
            }
        }

        if (up_type == DataManager.MoneyType.RMB)
        {
            float tmpPrice = up_num;
            // Real money goes through the SDK payment, which gets PaySuccess as its callback.
            SdkMgr.GetMgr().Pay.Pay("pet", PetCoinfigData.isLock, currentPet, tmpPrice, new CallBackEventHandler(PaySuccess), "");
        }
        else
        {
            // The amount is passed as negative, so 50 diamonds becomes -50. PaySuccess runs only
            // when updateUIMoney returns true.
            if (MoneyPanel.instance.updateUIMoney(up_type, -up_num) == true)
            {
                PaySuccess();
            }
        }
    }

    public void PaySuccess()
    {
        PetXmlConfigData PetCoinfigData = PetManager.instance.petList[currentPet];
        // A pet that was not owned yet gets the unlock effect, an analytics purchase event for
        // pets 2 to 5, a charge event for up_num and the unlock sound.
        if (!PetCoinfigData.isLock)
        {
            StartCoroutine("showUnLockEffect");
			
			switch(currentPet){
            case 2: // 嗨米
                DataEyeSDK.instance.CustomEvent("嗨米购买", "购买成功");
				break;
            case 3: // 天天
                DataEyeSDK.instance.CustomEvent("天天购买", "购买成功");
				break;
            case 4: // 森蝶
                DataEyeSDK.instance.CustomEvent("森碟购买", "购买成功");
				break;
            case 5: // 安吉拉
                DataEyeSDK.instance.CustomEvent("安吉拉购买", "购买成功");
				break;
            default:
                break;
			}
            DataEyeSDK.instance.onChargeOnlySuccess(up_num, "手机充值");
            Sound.getInstance().Play("voice_unlock"); // 解锁音
        }else
        {
			// For an owned pet, pets 0 to 5 get an analytics upgrade event and the level-up sound
			// plays.
			switch(currentPet)
			{
	            case 0: // 太兽
	                DataEyeSDK.instance.CustomEvent("太兽升级", "升级成功");
					break;
	            case 1: // 石头
	                DataEyeSDK.instance.CustomEvent("石头升级", "升级成功");
					break;
	            case 2: // 嗨米
	                DataEyeSDK.instance.CustomEvent("嗨米升级", "升级成功");
					break;
	            case 3: // 天天
	                DataEyeSDK.instance.CustomEvent("天天升级", "升级成功");
					break;
	            case 4: // 森蝶
	                DataEyeSDK.instance.CustomEvent("森碟升级", "升级成功");
					break;
	            case 5: // 安吉拉
	                DataEyeSDK.instance.CustomEvent("安吉拉升级", "升级成功");
					break;
	            default:
					break;
			}

            Sound.getInstance().Play("voice_lvup"); // 升级音

        }

        // Both unlocking and upgrading raise the level by one above the current ability level.
        PetManager.instance.upLevel(currentPet, PetManager.instance.petList[currentPet].petConfigData_Ability.level+1); // 宠物亲密度等级＋1
		
		// Pet 8 also changes the package view stage for the captain package.
		if( currentPet == 8 )
		{
			DataManager.instance.dataAI.m_packageData.SetPackageViewStage( EnPackageViewType.CaptainPackage, false );
		}

        // Refreshes the panel for the new level before checking achievements and tasks and saving.
        isLocking(currentPet);
        updateIntimacy();
        updatePetData(currentPet);

        AchieveManager.instance.JudgeUIAchieveComplete();
        MainTaskManager.GetInstance().JudgeUIComplete();

        DataManager.instance.SaveData();

        // The payment tip is hidden once any purchase succeeds.
        if (m_labPayTips != null && m_labPayTips.gameObject.active)
        {
            m_labPayTips.gameObject.SetActive(false);
        }
    }

    void updateIntimacy()
    {
        // The star count comes from the pet index, not its level.
        int tmp_Lv = currentPet + 1;
        // Turns off all five stars, found by scene-wide name, before lighting some of them.
        for (int u = 0; u < 5; u++)
        { 
            UISprite starSprite = GameObject.Find("Intimacy" + u).GetComponent<UISprite>();
            starSprite.spriteName = "msg_starOff";
        }
        // Each 2 steps light one full star, and a remainder adds a half star. For example,
        // currentPet 4 gives 5, so x is 2 and y is 1: stars 0 and 1 are on and star 2 is half.
        int x = tmp_Lv / 2;
        int y = tmp_Lv % 2;
        for (int u = 0; u < x; u++)
        {
            UISprite starSprite = GameObject.Find("Intimacy" + u).GetComponent<UISprite>();
            starSprite.spriteName = "msg_starOn";
        }
        if (y > 0)
        {
            UISprite starSprite = GameObject.Find("Intimacy" + x).GetComponent<UISprite>();
            starSprite.spriteName = "banxing";
        }

        SetLvShow();
    }

    void SetLvShow()
    {
        Transform tfRoot = transform.Find("Spr_roldLv");
        UILabel lab1 = tfRoot.Find("Lab_lv").GetComponent<UILabel>();
        UISprite spr_lv = tfRoot.Find("Spr_lv").GetComponent<UISprite>();
        UISprite spr_max = tfRoot.Find("Spr_max").GetComponent<UISprite>();

        // A negative level hides the whole level display.
        if (PetManager.instance.petList[currentPet].level < 0)        
        {
            tfRoot.gameObject.SetActive(false);
            return;
        }
        tfRoot.gameObject.SetActive(true);
        // The maximum shown level is ability.Length - 2. For example, with 6 entries, level 3
        // shows "3" and level 4 shows the max sprite.
        int n_maxLv = PetManager.instance.petList[currentPet].petConfigData.ability.Length - 2;
        int n_level = PetManager.instance.petList[currentPet].level;
        if (n_level < n_maxLv)
        {
            lab1.gameObject.SetActive(true);
            spr_lv.gameObject.SetActive(true);
            spr_max.gameObject.SetActive(false);

            int n_lv = n_level;
            if (n_lv < 0)
            {
                tfRoot.gameObject.SetActive(false);
            }
            else
            {
                lab1.text = string.Format("{0}", n_lv); 
                tfRoot.gameObject.SetActive(true);
            }
        }
        //等级达到上限，最大值显示
        else
        {
            lab1.gameObject.SetActive(false);
            spr_lv.gameObject.SetActive(false);
            spr_max.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Requests the same model twice: one copy for the main carousel, tracked in petList, and one
    /// for the small carousel. Each main copy is stored in petList at its own pet index.
    /// </summary>
    void addPet(int i, string str)
    {
        ResourceHelper.Instantiate(str, str, (name, res) =>
        {
            GameObject obj = Instantiate(res) as GameObject;
            obj.transform.name = PetManager.instance.petList[i].petConfigData.model;
            obj.transform.parent = list.GetComponent<Transform>();
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = Vector3.one;
            obj.AddComponent<PetValue>().index = i;
            obj.GetComponent<PetValue>().isSmallView = false;
            // Pads petList with nulls so a load that finishes out of order still lands at its own
            // index. For example, if pet 3 loads first, petList becomes [null, null, null, obj].
            while (petList.Count <= i)
                petList.Add(null);
            petList[i] = obj;
        }, true, false);

        ResourceHelper.Instantiate(str, str, (name, res) =>
        {
            // The small-grid copy is not kept in any list.
            Transform petGrid = transform.Find("CenterWindow/PetViewSprite_Small/PetScrollView/PetGrid").GetComponent<Transform>();
            GameObject obj = Instantiate(res) as GameObject;
            obj.transform.name = PetManager.instance.petList[i].petConfigData.model;
            obj.transform.parent = petGrid;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = Vector3.one;
            obj.AddComponent<PetValue>().index = i;
            obj.GetComponent<PetValue>().isSmallView = true;
        }, true, false);
    }

    void createShadow()
    {
        for (int i = 0; i < petList.Count; i++)
        {
            ResourceHelper.Instantiate("Pet/PShadow", "Pet/PShadow", (name, res) =>
            {
                GameObject obj = Instantiate(res) as GameObject;
                Transform uiGrid = transform.Find("CenterWindow/ShadowSprite/UIGrid").GetComponent<Transform>();
                // Names follow the order loads finish, not the loop index.
                obj.name = "PShadow" + shadowList.Count;
                obj.transform.parent = uiGrid.transform;
                obj.transform.localScale = new Vector3(1, 1, 1);
                shadowList.Add(obj);
            }, true, false);
        }
    }

    void Update()
    {
        // A pet or shadow that has not loaded yet is skipped.
        if (shadowList.Count > 0)
        {
            // Copies positions every frame so each shadow follows its pet in world space.
            for (int i = 0; i < petList.Count && i < shadowList.Count; i++)
            {
                if (petList[i] != null)
                    shadowList[i].transform.position = petList[i].transform.position;
            }
        }
    }

    void updatePetData(int i)
    {
        reName(i);
        // The text is wrapped in NGUI color tags before it is shown.
        nextPetText[0].text = "[3390e6]" + PetManager.instance.petList[i].petConfigData_Ability.explain_base_one + "[-]";
        nextPetText[1].text = "[3390e6]" + PetManager.instance.petList[i].petConfigData_Ability.explain_base_two + "[-]";
    }

    void cleanText()
    {
        // Runs over currentPetText.Count and also indexes nextPetText, so nextPetText needs at
        // least that many labels.
        for (int i = 0; i < currentPetText.Count; i++)
        {
            currentPetText[i].text = string.Empty;
            nextPetText[i].text = string.Empty;
        }
    }

    void reName(int i)//宠物名字
    {
       // Found by a scene-wide search for an object named PetName.
       UILabel petName = GameObject.Find("PetName").GetComponent<UILabel>();
       petName.text = PetManager.instance.petList[i].petConfigData.name;

    }

    public void clickBtn_Right()
    {
        // currentPet changes right away, and onFinished sets it again from the centered object
        // once the move ends. The click sound plays even when there is no next pet.
        if (currentPet + 1 < PetManager.instance.petList.Count)
        {
            uiCenterOnChild.CenterOn(petList[currentPet + 1].transform);
            currentPet++;
        }
        Sound.getInstance().Play("voice_click");  //按鈕播放音乐
    }

    public void clickBtn_Left()
    {
        // Mirrors clickBtn_Right: the sound plays even at index 0, where nothing moves.
        if (currentPet - 1 >= 0)
        {
           uiCenterOnChild.CenterOn(petList[currentPet - 1].transform);
           currentPet--;
        }
        Sound.getInstance().Play("voice_click");  //按鈕播放音乐
    }
}
