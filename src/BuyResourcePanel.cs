/*
 * Sends an SDK payment request with the caller's stored callback when the buy button is clicked,
 * then hides this panel at once.
 */
using UnityEngine;

public class BuyResourcePanel : PanelBase
{
    CallBackEventHandler m_funcCallBack;

    // Use this for initialization
    void Start ()
    {
        UIButton buyBtn = transform.Find("Spr_bg/Btn_buy").GetComponent<UIButton>();

        EventDelegate.Add(buyBtn.onClick, new EventDelegate.Callback(OnClickBuyBtn));
    }

    private void OnClickBuyBtn()
    {
        SdkMgr.GetMgr().Pay.Pay("star", false, 2, 6, m_funcCallBack, "");

        ClosePanel();
    }

    /// <summary>
    /// Set this before any click, or the payment goes out with a null callback.
    /// </summary>
    public void SetBuyCallBack(CallBackEventHandler func_callBack)
    {
        m_funcCallBack = func_callBack;
    }

    private void ClosePanel()
    {
        UIManager.getInstance().activePanel("BuyResourcePanel", false, false, false, false);
    }
}
