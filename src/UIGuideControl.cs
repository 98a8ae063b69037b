using UnityEngine;

/// <summary>
/// 界面新手引导 (dataAI.m_uiGuideData). Step 0 points the finger at the Forest map's unlock
/// button, step 1 at the back button; a click on the guided button (UIGuideBtn) goes to the next
/// step, and after the last one the guide is over and saved. The finger shows only while its
/// button is on the top screen (SetIsLockView).
/// </summary>
public class UIGuideControl : MonoBehaviour
{
    private static UIGuideControl m_instance = null;

    private const int GUIDE_STEP_COUNT = 2;
    private const string FINGER_NAME = "Spr_GuideFindger";

    private Transform[] m_tfStepBtn = new Transform[GUIDE_STEP_COUNT];
    private Transform m_tfFinger;
    private string m_strLockViewName;

    public static UIGuideControl GetInstance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    // 地图解锁按钮
    public void OnShowGuideFinger(Transform tf_btn)
    {
        SetStepBtn(0, tf_btn);
    }

    // 返回按钮
    public void OnSetBackBtnGuide(Transform tf_btn)
    {
        if (tf_btn.GetComponent<UIGuideBtn>() == null)
        {
            tf_btn.gameObject.AddComponent<UIGuideBtn>();
        }
        SetStepBtn(1, tf_btn);
    }

    public void SetIsLockView(string topUiName)
    {
        m_strLockViewName = topUiName;
        UpdateFinger();
    }

    /// <summary>
    /// UIGuideBtn: the guided button was clicked.
    /// </summary>
    public void OnClickGuideBtn(Transform tf_btn)
    {
        UIGuideSaveData guide_data = DataManager.instance.dataAI.m_uiGuideData;
        if (!guide_data.GetIsGuide() || m_tfStepBtn[guide_data.m_nStepIndex] != tf_btn)
        {
            return;
        }
        guide_data.m_nStepIndex += 1;
        if (guide_data.m_nStepIndex >= GUIDE_STEP_COUNT)
        {
            guide_data.m_nStepIndex = 0;
            guide_data.m_bIsGuide = false;
        }
        DataManager.instance.SaveData();
        UpdateFinger();
    }

    private void SetStepBtn(int n_step, Transform tf_btn)
    {
        m_tfStepBtn[n_step] = tf_btn;
        UpdateFinger();
    }

    private void UpdateFinger()
    {
        UIGuideSaveData guide_data = DataManager.instance.dataAI.m_uiGuideData;
        Transform tf_btn = null;
        if (guide_data.GetIsGuide() && guide_data.m_nStepIndex < GUIDE_STEP_COUNT)
        {
            tf_btn = m_tfStepBtn[guide_data.m_nStepIndex];
        }
        if (tf_btn == null || !IsInLockView(tf_btn))
        {
            if (m_tfFinger != null)
            {
                m_tfFinger.gameObject.SetActive(false);
            }
            return;
        }
        if (m_tfFinger == null)
        {
            ResourceHelper.Instantiate(FINGER_NAME, "ui/UIGuide/" + FINGER_NAME, delegate(string name, Object obj)
            {
                GameObject o = Instantiate(obj) as GameObject;
                o.name = FINGER_NAME;
                m_tfFinger = o.transform;
            }, true, false);
        }
        m_tfFinger.parent = tf_btn;
        m_tfFinger.localPosition = Vector3.zero;
        m_tfFinger.localScale = Vector3.one;
        m_tfFinger.gameObject.SetActive(true);
    }

    private bool IsInLockView(Transform tf_btn)
    {
        if (string.IsNullOrEmpty(m_strLockViewName))
        {
            return true;
        }
        for (Transform tf = tf_btn; tf != null; tf = tf.parent)
        {
            if (tf.name == m_strLockViewName)
            {
                return true;
            }
        }
        return false;
    }
}
