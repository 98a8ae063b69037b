/*
 * Switches a connection overlay between a connecting view and a disconnected view, and hides the
 * whole overlay when its cancel button is clicked. Child references are looked up once in Awake,
 * so updateConnectState must not run before Awake.
 */
using UnityEngine;

public class ConnectState : MonoBehaviour {
    private Transform inConnect;
    private Transform connectTimeOut;
    private Transform connectOff;
    private UIButton cancelBtn;

    void Awake()
    {
        inConnect = transform.Find("Windows/InConnect").GetComponent<Transform>();
        connectOff = transform.Find("Windows/ConnectOff").GetComponent<Transform>();
        cancelBtn = transform.Find("Windows/CancelButton").GetComponent<UIButton>();
        EventDelegate.Add(cancelBtn.onClick,cancelBtnEvent);
    }

    /// <summary>
    /// 更新联网状态
    /// </summary>
    /// <param name="connectState">1：连接中 -1：断开连接</param>
    public void updateConnectState(int connectState)
    {
        // Any value other than the two known states falls back to the connecting view, the same as
        // the first case.
        switch(connectState) {
            case (int)EConNetPage.inConnect:
                inConnect.gameObject.SetActive(true);
                connectOff.gameObject.SetActive(false);
            break;

            case (int)EConNetPage.connectOff:
                inConnect.gameObject.SetActive(false);
                connectOff.gameObject.SetActive(true);
            break;

            default:
                inConnect.gameObject.SetActive(true);
                connectOff.gameObject.SetActive(false);
            break;
        }
    }

    public void cancelBtnEvent() {
        gameObject.SetActive(false);
    }
}
