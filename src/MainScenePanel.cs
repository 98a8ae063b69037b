/*
 * Runs the in-run HUD: score, star and candy labels, a score multiplier with its tier-progress
 * fill, life icons, a timed item bar, gift icons, a sliding distance tip, a boss banner, a white
 * boss flash and a fly button with a paid fallback. Awake caches the first nodes and publishes the
 * instance in the static Msp. Start caches the rest, waits one frame before reading StarPos and
 * UILayer, then resets the multiplier and candy display. Fields cached only in Start are null
 * before it runs, which is why activePanel checks them. Run state lives in the Game, DataManager
 * and SceneControl singletons; this class mostly reads it and writes back only CasualNaeDb and the
 * fly prop count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Zalrinor/UI/Panel/MainScenePanel")]
public class MainScenePanel : PanelBase
{
    /// <summary>
    /// Set in Awake and cleared in Clear; ShowPauseBtn does nothing while it is null.
    /// </summary>
    public static MainScenePanel Msp;

    private UILabel naeDb;
    private UIPlayTween tweenNaeDb;
    private UISprite coolingSpr;
    private UILabel curScore;
    private UILabel curStar;
    private UIPlayTween tweenStar;
    private UILabel curCandy_lab;
    private UILabel sumCandy_lab;
    private UIPlayTween curCandyeff_tween;
    private UISprite doubleStar_spr;
    private UISprite itemFlag;
    private UISprite itemIco;
    private UISlider itemTime;
    private GameObject naeBroadEff_part;
    private GameObject doubleStarEff_part;
    private TweenPosition bossComing;
    private UIPlayTween passUsBy;
    private UITexture m_texWhile;
    private Transform[] m_gTfHP;
    private UIButton m_btnFly;
    private Transform m_tfGiftIcon;
    private GameObject m_goBossFlash;
    /// <summary>
    /// Direction of the latest boss flash, kept so OnAfterBossFlashScreen, run 2 seconds later by
    /// Invoke, knows whether to enter or leave the boss fight.
    /// </summary>
    private bool m_bEnterBossFalsh;

    /// <summary>
    /// Assigned only after Start's one-frame yield, so it reads Vector3.zero until then;
    /// StarAnchorPos is taken before the yield.
    /// </summary>
    public Vector3 StarPos { get; private set; }      // 星星的位置
    public Vector3 StarAnchorPos { get; private set; } // 星星Anchor的位置
    public int UILayer { get; private set; }           // Ngui的层级
    public Camera NguiCamera { get; set; }              // Ngui的摄像机

    // 距离提示
    UILabel disTipsNum_lab { get; set; }
    Transform disTips_tran { get; set; }

    void Awake()
    {
        Msp = this;
        
        //坦克来临star
        this.bossComing = this.transform.Find("BossComing").GetComponent<TweenPosition>();
        // Plays the banner from x 0 to -1000, which moves it off to the left at startup.
        ShowBossComing(false);

        // 距离提示
        disTips_tran = transform.FindChild("DisTipsBar/bg_spr");
        // The number label sits under bg_spr, so the whole tip moves and hides together with that
        // node.
        disTipsNum_lab = disTips_tran.FindChild("dis_lab").GetComponent<UILabel>();

        naeDb = transform.FindChild("ScoreMultiBg/NaeDbLabel").GetComponent<UILabel>();
        tweenNaeDb = naeDb.GetComponent<UIPlayTween>();
        coolingSpr = transform.FindChild("ScoreMultiBg/CoolingSpr").GetComponent<UISprite>();

        // 生命值
        m_gTfHP = new Transform[3];
        // Exactly three life icons, Spr_hp0 to Spr_hp2; SetHpCount switches them on and off by
        // index.
        for(int i=0;i<3;i++)
        {
            m_gTfHP[i] = this.transform.Find("Spr_hpBar/Spr_hp" + i);
        }

        // 飞行按钮
        m_btnFly = this.transform.Find("Btn_fly").GetComponent<UIButton>();
        EventDelegate.Add(m_btnFly.onClick, OnClickFlyBtn);
        // The click handler is attached once here, and the button stays hidden until OnShowFlyBtn.
        m_btnFly.gameObject.SetActive(false);

        m_tfGiftIcon = this.transform.Find("giftBg/Spr_gift_0");
    }

    
    public void OnClickFlyBtn() // 开始飞行
    {
        // Payment is tried in order: an owned fly charge, then 2000 stars if updateUIMoney reports
        // success, and otherwise a pause while BuyResourcePanel opens with OnBeginFly as its
        // callback.
        if(DataManager.instance.dataAI.m_nPropFlyCount > 0)
        {
            DataManager.instance.dataAI.m_nPropFlyCount--;
            PropControler.GetInstance().OnBeginPropByType(PropsState.Fly);
        }
        else if(MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.star, -2000f))
        {
            PropControler.GetInstance().OnBeginPropByType(PropsState.Fly);
        }
        else
        {
            // Freezes the run while the buy panel is open; OnBeginFly sets the scale back to 1.
            Time.timeScale = 0;
            UIManager.getInstance().activePanel("BuyResourcePanel");
            GameObject go = UIManager.getInstance().GetUIByName("BuyResourcePanel"); ;
            BuyResourcePanel comp = go.GetComponent<BuyResourcePanel>();
            comp.SetBuyCallBack(this.OnBeginFly);
        }

        // Reached on every path, so the button also disappears while the buy panel is still open.
        OnHideFlyBtn();
    }

    public void OnBeginFly()
    {
        // Runs on the paid answer: restores time, adds the stars of the row the buy panel paid for
        // (pay key star_0_2_6, the pay table's third star row; the table loads with the shop or here)
        // and then takes the 2000 stars of the flight.
        Time.timeScale = 1;
        UIManager.getInstance().activePanel("BuyResourcePanel", false);
        if (MallConfig.config == null) MallConfig.loadFromLocal();
        MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.star, MallConfig.getStarAll()[2].num);
        // If the 2000 stars still cannot be taken after the paid row is added, the flight does not
        // start.
        if(MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.star, -2000f))
        {
            PropControler.GetInstance().OnBeginPropByType(PropsState.Fly);
        }
    }

    public void OnShowFlyBtn()
    {
        if(m_btnFly != null)
        {
            // The guide returns before the show logic and before the 3-second hide timer is
            // scheduled.
            if (DataManager.instance.dataAI.m_bIsPropGuide)
                return;

            UISprite sprNum = m_btnFly.transform.Find("Spr_numBg").GetComponent<UISprite>();
            UISprite sprTips = m_btnFly.transform.Find("Spr_tips").GetComponent<UISprite>();
            // With charges left, the count badge shows the number and the tip sprite is hidden;
            // with none, the tip shows instead.
            if (DataManager.instance.dataAI.m_nPropFlyCount > 0)
            {
                sprNum.transform.gameObject.SetActive(true);
                UILabel lblNum = sprNum.transform.Find("Lab_num").GetComponent<UILabel>();
                lblNum.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropFlyCount);
                sprTips.transform.gameObject.SetActive(false);
            }
            else
            {
                sprNum.transform.gameObject.SetActive(false);
                sprTips.transform.gameObject.SetActive(true);
            }
            
            m_btnFly.gameObject.SetActive(true);
        }

        // Hides the button again 3 seconds after it is shown.
        Invoke("OnHideFlyBtn", 3f);
    }
    private void OnHideFlyBtn()
    {
        if (m_btnFly != null)
        {
            m_btnFly.gameObject.SetActive(false);
        }
    }

    // 设置掉血
    public void SetHpCount(int n_hp)
    {
        // Negative values change nothing. For example, n_hp 2 shows icons 0 and 1 and hides icon
        // 2, and any value of 3 or more shows all three.
        if (n_hp >= 0 )
        {
            int nLength = m_gTfHP.Length;
            for(int i=0;i<nLength;i++)
            {
                if(i < n_hp)
                    m_gTfHP[i].gameObject.SetActive(true);
                else
                    m_gTfHP[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnAddGiftIcon()
    {
        int nCount = GameGiftControl.GetInstance().GetGameGift().Count;
        if(nCount <= 0)
            return;

        // A single gift uses the template icon Spr_gift_0 and creates no copies.
        if(nCount == 1)
        {
            if(m_tfGiftIcon != null)
                m_tfGiftIcon.gameObject.SetActive(true);
            return;
        }

        string strName = string.Empty;
        Transform tfChild = null;
        GameObject goChild = null;
        // For each extra gift, a copy named Spr_gift_i is made or reactivated, 40 units further
        // left per index. For example, 3 gifts give Spr_gift_1 at x-40 and Spr_gift_2 at x-80 from
        // the template.
        for(int i=1;i<nCount;i++)
        {
            strName = string.Format("Spr_gift_{0}",i);
            tfChild = m_tfGiftIcon.parent.Find(strName);
            if(tfChild == null)
            {
                goChild = (GameObject)GameObject.Instantiate(m_tfGiftIcon.gameObject);
                goChild.transform.name = strName;
                goChild.transform.parent = m_tfGiftIcon.parent;
                goChild.transform.localScale = m_tfGiftIcon.localScale;
                goChild.transform.localPosition = new Vector3(m_tfGiftIcon.localPosition.x-40*i, m_tfGiftIcon.localPosition.y, m_tfGiftIcon.localPosition.z);
            }
            else if(!tfChild.gameObject.activeSelf)
            {
                tfChild.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator Start()
    {
        m_goBossFlash = this.transform.Find("BossFlashPanel").gameObject;
        m_texWhile = m_goBossFlash.transform.Find("Texture").GetComponent<UITexture>();
        // Plays the white texture's alpha tween in reverse so the flash starts faded out.
        FadeOutFlashScreen();

        curScore = this.transform.FindChild("ScoreLabel").GetComponent<UILabel>();

        doubleStar_spr = this.transform.FindChild("StarBg/Double_spr").GetComponent<UISprite>();
        doubleStar_spr.gameObject.SetActive(false);
        doubleStarEff_part = this.transform.FindChild("StarBg/UI_effect02").gameObject;
        doubleStarEff_part.gameObject.SetActive(false);

        Transform star = this.transform.FindChild("StarBg/StarLabel");
        curStar = star.GetComponent<UILabel>();
        tweenStar = star.GetComponent<UIPlayTween>();
        StarAnchorPos = star.FindChild("Anchor").position;

        sumCandy_lab = transform.FindChild("candyBg/sum_lab").GetComponent<UILabel>();
        curCandy_lab = sumCandy_lab.gameObject.transform.FindChild("now_lab").GetComponent<UILabel>();
        curCandyeff_tween = curCandy_lab.gameObject.GetComponent<UIPlayTween>();

        itemFlag = this.transform.Find("ItemSprite").GetComponent<UISprite>();
        itemIco = this.transform.Find("ItemSprite/ItemIco").GetComponent<UISprite>();
        itemTime = this.transform.Find("ItemSprite/ItemLine").GetComponent<UISlider>();

        passUsBy = transform.FindChild("passUsBy").GetComponent<UIPlayTween>();
        

        NguiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);          
        // StarPos and UILayer below are read one frame after the other cached fields, once the
        // first frame's layout has run.
        yield return 0;
        StarPos = star.position;
        UILayer = this.gameObject.layer;
        
        // Recomputes the multiplier without spawning its particle effects.
        ShowNaeDb(false);        
        InitCandyShow();
    }

    public override void activePanel()
    {
        base.activePanel();
        // The star label reset and the item-bar hide happen only at GameState.Start; the null
        // checks cover activation before Start has cached those fields.
        if (SceneControl.Instance.Gstate == SceneControl.GameState.Start)
        {
            if (curStar != null)
            {
                curStar.text = "0";
            }

            // The null check covers activation before Start has cached itemFlag.
            if (itemFlag != null)itemFlag.transform.gameObject.SetActive(false);
        }

        //  隐藏提示问号
        HideDisTips();
        // Hiding the tip and refreshing the multiplier happen on every activation, whatever the
        // game state.
        ShowNaeDb(false);
    }

    public override void deactivePanel()
    {
        doubleStarEff_part.gameObject.SetActive(false);
        DestoryEffect(naeBroadEff_part);
        naeBroadEff_part = null;
        base.deactivePanel();
        // PropPanel is switched off with this panel and back on in OnUiActive.
        PropPanel.SetPanelStage(false);
    }

    public override void OnUiActive()
    {
        base.OnUiActive();
        PropPanel.SetPanelStage(true);
    }

    public void Clear()
    {
        // Clear tears the HUD down: it drops persistence, hides this panel and PropPanel, and
        // nulls Msp so later ShowPauseBtn calls return at once.
        isPersisten = false;
        UIManager.getInstance().activePanel("MainScenePanel", false);
        Msp = null;
        UIManager.getInstance().activePanel("PropPanel", false);
    }

    public void ShowBossComing(bool showFlag)
    {
        if (showFlag)
        {
            // Showing slides the banner from x 1000 to 0, and hiding slides it from 0 to -1000.
            // ResetToBeginning makes each call restart from its from value even if a slide is
            // still running.
            this.bossComing.from.x = 1000f;
            this.bossComing.to.x = 0f;
            this.bossComing.ResetToBeginning();
            this.bossComing.PlayForward();
        }
        else
        {
            this.bossComing.from.x = 0f;
            this.bossComing.to.x = -1000f;
            this.bossComing.ResetToBeginning();
            this.bossComing.PlayForward();
        }            
    }

    public void PassUsByPlay()
    {
        passUsBy.Play(true);
    }

    //设置暂停按钮的点击事件
    public void PauseBtnCallback()
    {
        // 购买界面
        if(UIManager.getInstance().isPanelActive("PropBuyPanel"))return;
        // Pausing is ignored while PropBuyPanel is open.
        Music.GetInstance().Pause(Music.MusicType.Run);
        PlayerControl.Pc.PauseEvent();
    }

    //暂停按钮的隐藏和显示
    //true 表示显示且使按钮可点，false表示隐藏且不可点
    public void ShowPauseBtn(bool active)
    {
        if (Msp == null)return;
        // PauseBtn is looked up through Msp on every call rather than cached.
        Msp.transform.FindChild("PauseBtn").gameObject.SetActive(active);
    }

    //清除所有的粒子特效
    public void ClearAllParticlaeEffect()
    {
        // These are the two particle objects that ShowNaeDb parents under the multiplier label;
        // missing ones are skipped and the rest are unloaded by name.
        Transform[] particleTable = new Transform[2];

        particleTable[0] = naeDb.gameObject.transform.FindChild("Effects-naejiangli1");
        particleTable[1] = naeDb.gameObject.transform.FindChild("Effects-naejiangli2");

        for (int i = 0; i < particleTable.Length; i++)
        {
            if (null != particleTable[i])
            {
                SceneControl.Instance.UnLoadParticeResEffect(particleTable[i].gameObject, particleTable[i].name);
            }
        }
    }

    //增加效果的特效方法
    public void addFixNaeDbWithEffect()
    {
        //这里只处理特殊效果，因为只有一个地方有这个效果，直接写死

        //材质路径

        string path = "prefab";

        //粒子路径

        string particlePath = "Effect_UIlizi";



        //使用这个函数，动态加载资源还有后续操作

        ResourceHelper.Instantiate(path + "/" + particlePath, path + "/" + particlePath, delegate(string name, Object res)
        {
            // Inside the load callback the instance is placed beside the multiplier label at a
            // fixed offset, put on the 2D UI layer, and destroyed 4 seconds later by
            // NaeBroadEffectDestory.
            naeBroadEff_part = Instantiate(res) as GameObject;
            Transform tran = naeBroadEff_part.transform;//这个其实是预设体
            Transform pare = naeDb.gameObject.transform.parent;
            tran.parent = pare;

            tran.localPosition = new Vector3(-4.9f, 4.12f, 0);
            tran.localEulerAngles = Vector3.zero;
            tran.localScale = new Vector3(1, 1, 1);
            naeBroadEff_part.layer = LayerMask.NameToLayer("2D UI");
            //在粒子播放完毕才销毁，因为粒子挂载在ui节点下，所以直接手动销毁节点就行了
            StartCoroutine("NaeBroadEffectDestory");
        }, true);

              
    }

    //洕分翻倍，多点特效    
    public void DoubleStarWithEffect()
    {
        doubleStarEff_part.SetActive(true);

        // Stopping before starting restarts the 7-second timer, so repeated doubling keeps the
        // effect on until 7 seconds after the latest call.
        StopCoroutine("DoubleStarEffectStop");
        StartCoroutine("DoubleStarEffectStop");
    }

    IEnumerator NaeBroadEffectDestory()
    {
        //播放4秒结束,时间可注
        yield return new WaitForSeconds(4.0f);
        //销毁粒子
        DestoryEffect(naeBroadEff_part);
        naeBroadEff_part = null;
    }

    /// <summary>
    /// The Unity object test is false for null and for already destroyed objects, so a second call
    /// on the same object does nothing.
    /// </summary>
    void DestoryEffect(GameObject obj)
    {
        if (obj)
        {
            //销毁节点
            Destroy(obj);
            obj = null;
        }
    }

    IEnumerator DoubleStarEffectStop()
    {
        //播放7秒结束,时间可注，
        yield return new WaitForSeconds(7.0f);

        //这个检查需要把显示的隐藏掉
        if(doubleStar_spr)
        {
            // Hides the particle effect after the 7-second wait; the double-star sprite itself
            // stays visible.
            doubleStarEff_part.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the casual tier from CasualNae plus TempAddNae through getNaeDb and stores it. The
    /// label shows that tier plus the fixed, fixed-upgrade and pet parts, and the cooling sprite
    /// fills with progress inside the tier.
    /// </summary>
    public void ShowNaeDb(bool isShowEffect_b = true)
    {
        int left_n = 0;
        int max_n = 1;
        int oldNaeDb_n = Game.GetInstance().CasualNaeDb;
        int naeDb_n = getNaeDb(Game.GetInstance().CasualNae + Game.GetInstance().TempAddNae, ref left_n, ref max_n);
        Game.GetInstance().CasualNaeDb = naeDb_n;

        int all_n = Game.GetInstance().FixedNaeDb + Game.GetInstance().CasualNaeDb
                    + Game.GetInstance().FixedNaeDbUp_n + Game.GetInstance().FixedPetDbUp_n;

        if (isShowEffect_b )
        {
            // Each call with effects loads both particle objects, parents them under the label at
            // (25, -125) and puts them on the 2D UI layer; ClearAllParticlaeEffect unloads them
            // again.
            GameObject particleObj1 = SceneControl.Instance.LoadParticeResEffect("prefab", "Effects-naejiangli1");
            GameObject particleObj2 = SceneControl.Instance.LoadParticeResEffect("prefab", "Effects-naejiangli2");
            Transform particleTran1 = particleObj1.transform;
            Transform particleTran2 = particleObj2.transform;
            Transform namTrans = naeDb.gameObject.transform;

            particleTran1.parent  = namTrans;
            particleTran2.parent = namTrans;
            Vector3 posi = new Vector3(25, -125, 0);

            particleTran1.localPosition = posi;
            particleTran2.localPosition = posi;
            particleObj1.layer = LayerMask.NameToLayer("2D UI");
            particleObj2.layer = LayerMask.NameToLayer("2D UI");
        }

        naeDb.text = all_n.ToString("");
        //效果控制区
        if (oldNaeDb_n < naeDb_n ||oldNaeDb_n < 1)
        {
            tweenNaeDb.Play(true);
        }

        // With tier totals 100 and 250 and energy 130, the fill is 30 / 150 = 0.2. Past the last
        // tier it is 1 / 1 = 1, and with no energy it is 0 / 1 = 0.
        coolingSpr.fillAmount = (left_n * 1.0f / max_n);
    }

    /// <summary>
    /// Walks ascending tier totals. Returns the index of the first total above the energy (the
    /// number of tiers reached), or 0 for no energy, or the list length past the last tier. left_n
    /// and max_n give progress within the current tier; for example totals 100 and 250 with energy
    /// 130 return 1, left 30, max 150.
    /// </summary>
    int getNaeDb(int temNae_n, ref int left_n, ref int max_n)
    {
        // These defaults make the early return for no energy give a fill of 0.
        left_n = 0;
        max_n = 1;

        if (temNae_n <= 0)
        {
            return 0;
        } 

        int nLength = TempNeManager.instance.attrList.Length;
        for(int i=0;i<nLength;i++)
        {
            if(temNae_n < TempNeManager.instance.attrList[i].total)
            {
                // In the first tier left stays 0, so the fill is 0 there. For example, energy 50
                // with a first total of 100 returns 0 with an empty bar.
                max_n = TempNeManager.instance.attrList[i].add_num;

                if (i >= 1)
                {
                    max_n = TempNeManager.instance.attrList[i].total - TempNeManager.instance.attrList[i - 1].total;
                    left_n = temNae_n - TempNeManager.instance.attrList[i-1].total;
                }
                return i;
            }
        }
        // Past the last tier, left 1 with max 1 gives a full bar.
        left_n = 1;
        return nLength;
    }

    int getNaeDbRule(int temNaeDb_n)
    {
        //增加能量
        int rate = 1;
        int temp = temNaeDb_n;
        // With rate 1, adding 0.5 and casting returns the input for non-negative values; the cast
        // truncates toward zero, so -3 gives -2.5 and then -2.
        int addValue = (int)(rate * temp + 0.5f);
        return addValue;
    }

    public void ShowCurScore()
    {
        // "f0" rounds the score to a whole number for display.
        curScore.text = Game.GetInstance().CurrantScore.ToString("f0");
    }

    public void ShowCurStar(int showNum_n)
    {
        int showStar_n = showNum_n;
        // A negative argument means the current star count is read from Game instead.
        if (showNum_n < 0)
        {
            showStar_n = (int)Game.GetInstance().CurrantStar;
        }
        curStar.text = showStar_n.ToString();

        tweenStar.Play(true);
    }

    public void ShowDoubleSatrSpr()
    {
        doubleStar_spr.gameObject.SetActive(true);
    }

    public void InitCandyShow()
    {
        // The candy display starts at 0 out of BonBon's start energy range.
        ShowCurCandy(0, BonBon.getStartEnergyRange());
    }

    public void ShowCurCandy(int showNum_n, int sumNum_n)
    {
        // A negative total leaves the total label unchanged, and the pulse plays only for a
        // positive current value.
        if (sumNum_n >= 0)
        {
            sumCandy_lab.text = sumNum_n.ToString();
        }

        curCandy_lab.text = showNum_n.ToString();
        if (showNum_n > 0)
        {
            curCandyeff_tween.Play(true);
        }
    }

    public void ShowItem(PropsState pState, float iTime)
    {
        // iTime is the slider fill; any positive value shows the bar. The icon is chosen only at 1
        // or more, so 0.5 moves the fill only. None and unlisted states keep the previous icon.
        if (iTime > 0)
        {
            itemFlag.gameObject.SetActive(true);
            itemTime.value = iTime;
            if (iTime >= 1)
            {
                switch (pState)
                {
                    case PropsState.None:
                        break;
                    case PropsState.Fly:
                        itemIco.spriteName = "uiItem_ico_haimi";
                        break;
                    case PropsState.Resist:
                        itemIco.spriteName = "uiItem_ico_jiaoshouerzi";
                        break;
                    case PropsState.Attack:
                        itemIco.spriteName = "uiItem_ico_shitou";
                        break;
                    case PropsState.SurperMan:
                        itemIco.spriteName = "uiItem_ico_anjila";
                        break;
                    case PropsState.AbsorbStars:
                        itemIco.spriteName = "uiItem_ico_tiantian";
                        break;
                    case PropsState.DoubleStars:
                        itemIco.spriteName = "uiItem_ico_sendie";
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            itemFlag.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the BossFlashPanel prefab under this panel only when none was found, and gives the
    /// instance that name so later lookups by name find it; it does not set m_texWhile.
    /// </summary>
    private void OnCreateBossFlashPanel()
    {
        if (m_goBossFlash == null)
        {
            string str_itemName = "BossFlashPanel";
            ResourceHelper.Instantiate(str_itemName, "Panel/" + str_itemName, delegate(string name, Object obj)
            {
                m_goBossFlash = Instantiate(obj) as GameObject;
                m_goBossFlash.transform.parent = this.transform;
                UITexture tex = m_goBossFlash.transform.Find("Texture").GetComponent<UITexture>();
                Vector3 pos = m_goBossFlash.transform.position;
                m_goBossFlash.transform.localPosition = pos;
                Vector3 scale = m_goBossFlash.transform.lossyScale;
                m_goBossFlash.transform.localScale = scale;
                m_goBossFlash.transform.name = str_itemName;
            }, true);
        }
    }

    /// <summary>
    /// Fades the white texture in. After 2 seconds a boss-block flash switches the boss state and
    /// fades out, and any other flash only fades out.
    /// </summary>
    public void OnBeginBossFlashScreen(bool b_enter, bool isBossBlock_b = true)
    {
        m_bEnterBossFalsh = b_enter;
        TweenAlpha alpha = m_texWhile.GetComponent<TweenAlpha>();
        alpha.PlayForward();

        if (isBossBlock_b)
            Invoke("OnAfterBossFlashScreen", 2f);
        else
            Invoke("FadeOutFlashScreen", 2f);
    }

    public void OnAfterBossFlashScreen()
    {
        // PropPanel is switched off on entering the boss fight and back on when leaving it.
        if (m_bEnterBossFalsh)
            SceneControl.Instance.BattleBossEnter();
        else
            SceneControl.Instance.BattleBossExit();

        FadeOutFlashScreen();
        PropPanel.SetPanelStage(!m_bEnterBossFalsh);
    }

    private void FadeOutFlashScreen()
    {
        // m_texWhile is set in Start together with m_goBossFlash, so this guard also covers the
        // texture.
        if (m_goBossFlash != null)
        {
            TweenAlpha alpha = m_texWhile.GetComponent<TweenAlpha>();
            alpha.PlayReverse();
        }
    }

    public void ShowDisTips(int num_n)
    {
        // Each call restarts the slide from x 400 to 0 over 0.5 seconds.
        if (!disTips_tran.gameObject.activeSelf)
        {
            disTips_tran.gameObject.SetActive(true);
        }

        disTips_tran.localPosition = getDisTipsStartPos();
        TweenPosition tp = TweenPosition.Begin(disTips_tran.gameObject, 0.5f, new Vector3(0f, 0, 0));
        tp.from = disTips_tran.localPosition;
        tp.PlayForward();

        disTipsNum_lab.text = num_n.ToString();

        // Cancelling first resets the 2-second timer, so repeated tips keep the bar in view until
        // 2 seconds after the latest one; goOut then slides it back to x 400.
        CancelInvoke("goOut");
        Invoke("goOut", 2.0f);
    }

    Vector3 getDisTipsStartPos()
    {
        return new Vector3(400, 0, 0);
    }

    void goOut()
    {
        // The slide back runs from zero to the same start position of x 400 over 0.5 seconds,
        // mirroring ShowDisTips.
        TweenPosition tp = TweenPosition.Begin(disTips_tran.gameObject, 0.5f, getDisTipsStartPos());
        tp.from = Vector3.zero;
        tp.PlayForward();
    }

    public void HideDisTips()
    {
        // Removes every TweenPosition on the tip node, which stops any running slide;
        // TweenPosition.Begin adds a fresh one on the next ShowDisTips.
        TweenPosition[] toDestroyTable = disTips_tran.GetComponents<TweenPosition>();
        foreach (TweenPosition tp in toDestroyTable)
        {
            Destroy(tp);
        }
        if (disTips_tran.gameObject.activeSelf)
        {
            disTips_tran.gameObject.SetActive(false);
        }
    }
}
