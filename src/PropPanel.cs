/*
 * In-run buttons for the shield, double-stars and absorb props. Awake finds the three buttons,
 * wires their clicks and shows the stored counts from dataAI. A click goes to RunProp, which in an
 * allowed game state spends one prop through PropControler, or, when none are left, pauses time
 * and opens PropBuyPanel. While the prop guide flag is set, Start's coroutine freezes time and
 * adds a finger and a tip board. Only the shield button clears the guide; the other two buttons
 * ignore clicks until then.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PropPanel : PanelBase
{
    private UIButton m_btnShield;
    private UIButton m_btnDouble;
    private UIButton m_btnAdsorb;

    private UILabel m_labShieldCount;
    private UILabel m_labAdsorbCount;
    private UILabel m_labDoubleCount;

    private Transform m_tfGuideTips; //引导指示板
    private Transform m_tfGuideFinger; //引导手指动画
    /// <summary>
    /// Does nothing when the panel is not loaded. Showing is refused during a boss fight or a funny
    /// game mode, but hiding always goes through.
    /// </summary>
    public static void SetPanelStage(bool b_isShow)
    {
        GameObject gb = UIManager.getInstance().GetUIByName("PropPanel");
        if (gb != null)
        {
            if (b_isShow == true)
            { //显示的前提条件
                if (PlayerControl.Pc.m_bIsPlayingBoss || Game.GetInstance().funnyGameType != FunnyGame.None)
                { return; }
            }
            gb.gameObject.SetActive(b_isShow);
        }
    }

    void Awake()
    {
        //释放道具
        m_btnShield = transform.transform.Find("wid_btns/Btn_shield").GetComponent<UIButton>();
        EventDelegate.Add(m_btnShield.onClick, OnClickShieldBtn);

        m_btnDouble = transform.transform.Find("wid_btns/Btn_double").GetComponent<UIButton>();
        EventDelegate.Add(m_btnDouble.onClick, OnClickDoubleBtn);

        m_btnAdsorb = transform.transform.Find("wid_btns/Btn_adsorb").GetComponent<UIButton>();
        EventDelegate.Add(m_btnAdsorb.onClick, OnAdsorbDinosaur);

        m_labAdsorbCount = m_btnAdsorb.gameObject.transform.Find("Spr_num/Lab_num").GetComponent<UILabel>();
        m_labAdsorbCount.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropAdsorbCount);

        m_labDoubleCount = m_btnDouble.gameObject.transform.Find("Spr_num/Lab_num").GetComponent<UILabel>();
        m_labDoubleCount.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropDoubleCount);

        m_labShieldCount = m_btnShield.gameObject.transform.Find("Spr_num/Lab_num").GetComponent<UILabel>();
        m_labShieldCount.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropShieldCount);

    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(OnShowPropGuide());
    }

    IEnumerator OnShowPropGuide()
    {
        // WaitForSeconds counts scaled time, so if timeScale is already 0 when Start runs, this
        // wait does not end until time resumes.
        yield return new WaitForSeconds(0.2f);
        if (DataManager.instance.dataAI.m_bIsPropGuide)
        {
            // Time stays frozen until the shield button is clicked.
            Time.timeScale = 0;
            string str_fingerName = "Spr_GuideFindger";
            // The finger is created in a load callback, parented to the shield button at offset
            // (63, -34). m_tfGuideFinger stays null until that callback runs.
            ResourceHelper.Instantiate(str_fingerName, "ui/UIGuide/" + str_fingerName, delegate(string name, Object obj)
            {
                GameObject o = Instantiate(obj) as GameObject;
                m_tfGuideFinger = o.transform;
                m_tfGuideFinger.transform.name = str_fingerName;
                m_tfGuideFinger.transform.parent = m_btnShield.transform;
                m_tfGuideFinger.transform.localPosition = new Vector3(63, -34, 0);
                m_tfGuideFinger.transform.localScale = Vector3.one;
                m_tfGuideFinger.gameObject.SetActive(true);
            }, true, false);

            string str_guideTips = "Spr_tipsBg";
            ResourceHelper.Instantiate(str_guideTips, "ui/UIGuide/" + str_guideTips, delegate(string name, Object obj)
            {
                GameObject o = Instantiate(obj) as GameObject;
                m_tfGuideTips = o.transform;
                m_tfGuideTips.transform.name = str_guideTips;
                m_tfGuideTips.transform.parent = transform;
                m_tfGuideTips.transform.localPosition = Vector3.zero;
                m_tfGuideTips.transform.localScale = Vector3.one;
                m_tfGuideTips.gameObject.SetActive(true);
            }, true, false);
        }
    }

    void OnClickShieldBtn()
    {
        if (DataManager.instance.dataAI.m_bIsPropGuide)
        {
            Time.timeScale = 1.0f;
            DataManager.instance.dataAI.m_bIsPropGuide = false;
            // The guide flag is cleared in any case, but the guide objects are hidden only once
            // both have been created.
            if (m_tfGuideTips != null && m_tfGuideFinger != null)
            {
                m_tfGuideTips.gameObject.SetActive(false);
                m_tfGuideFinger.gameObject.SetActive(false);
            }
        }

        // Clicks are ignored while the buy panel is open, because that panel is shown with time
        // paused.
        if (UIManager.getInstance().isPanelActive("PropBuyPanel")) { return; }
        RunProp(PropsState.Resist);
    }

    void OnClickDoubleBtn()
    {
        if (DataManager.instance.dataAI.m_bIsPropGuide) { return; }
        if (UIManager.getInstance().isPanelActive("PropBuyPanel")) { return; }
        RunProp(PropsState.DoubleStars);
    }

    void OnAdsorbDinosaur()
    {
        if (DataManager.instance.dataAI.m_bIsPropGuide) { return; }
        if (UIManager.getInstance().isPanelActive("PropBuyPanel")) { return; }
        RunProp(PropsState.AbsorbStars);
    }

    public void RunProp(PropsState en_type)
    {
        // A prop runs only when a current view exists, the start road is finished, the section is
        // straight, propsState is not Normal and the player is not on a curve. Otherwise the click
        // does nothing and the labels are not refreshed.
        if (SceneControl.Instance.curView != null && Game.GetInstance().FnishStartRoad == true &&
            SectionType.Straight == SceneControl.Instance.curView.SectionType &&
            Game.GetInstance().propsState != PropsState.Normal &&
            PlayerControl.Pc.GetPlayerCurveState() == PlayerControl.CurveState.None)
        {
            int count = 0;
            if (en_type == PropsState.Resist)
            { count = DataManager.instance.dataAI.m_nPropShieldCount; }
            else if (en_type == PropsState.AbsorbStars)
            { count = DataManager.instance.dataAI.m_nPropAdsorbCount; }
            else if (en_type == PropsState.DoubleStars)
            { count = DataManager.instance.dataAI.m_nPropDoubleCount; }
            if (count > 0)
            {
                // The stored count is lowered by one after the prop starts; for example, 2 shields
                // leave 1.
                PropControler.GetInstance().OnBeginPropByType(en_type, false);
                if (en_type == PropsState.Resist)
                { DataManager.instance.dataAI.m_nPropShieldCount--; }
                else if (en_type == PropsState.AbsorbStars)
                { DataManager.instance.dataAI.m_nPropAdsorbCount--; }
                else if (en_type == PropsState.DoubleStars)
                { DataManager.instance.dataAI.m_nPropDoubleCount--; }
            }
            else
            {
                // With none left, time stops and PropBuyPanel learns which prop was asked for
                // through curPropType.
                Time.timeScale = 0;
                PropBuyPanel.curPropType = en_type;
                UIManager.getInstance().activePanel("PropBuyPanel", true, false, false, false);
            }
            // All three labels are refreshed, even when only one count changed.
            m_labAdsorbCount.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropAdsorbCount);
            m_labDoubleCount.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropDoubleCount);
            m_labShieldCount.text = string.Format("{0}", DataManager.instance.dataAI.m_nPropShieldCount);
        }
    }
}
