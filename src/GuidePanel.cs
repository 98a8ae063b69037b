/*
 * Runs the in-game guide tips on one panel, created by the first GetInstance from the
 * Panel/GuidePanel resource and wired up in Init by finding its children by name. Each show method
 * first hides everything, then turns on one arrow or icon, the text and, for tap tips, the
 * continue button. Direction tips set m_enWaitDirection, which LateUpdate polls against keyboard
 * and touch input; tap tips end through the button. Both paths end in OnTipsDone, which clears
 * Game's guide direction, restores the time scale and then calls the stored callback.
 */
using UnityEngine;

/// <summary>
/// Called when the player has done what a tip asked (n_value 0, str_value empty).
/// </summary>
public delegate void GuideTipsCallback(int n_value, string str_value);

/// <summary>
/// 游戏中的新手引导提示 (Panel/GuidePanel). A tip stays until the player does what it asks: a swipe
/// in the arrow's direction, or a tap on the panel for a word, fly or small-game tip. Then time
/// runs again, a small game's novice flag is cleared, and the callback runs. A direction tip with
/// b_lockDirection set lets the player move only that way while it shows.
/// </summary>
public class GuidePanel : MonoBehaviour
{
    /// <summary>
    /// True once a panel exists; unlike GetInstance it never creates one.
    /// </summary>
    public static bool m_bHaveInstance
    {
        get { return m_instance != null; }
    }
    private static GuidePanel m_instance = null;

    /// <summary>
    /// Set by callers before a small-game tip; OnTipsDone uses SmallGameType to clear that game's
    /// novice flag, then resets both.
    /// </summary>
    public bool isSmallGame = false;
    public FunnyGame SmallGameType = FunnyGame.None;

    private UILabel m_labTips;
    private GameObject m_goUp;
    private GameObject m_goDown;
    private GameObject m_goLeft;
    private GameObject m_goRight;
    private GameObject m_goFly;
    private GameObject m_goSmall;
    private UIButton m_btnContinue;

    private GuideTipsCallback m_callBack;
    // 等待玩家滑动的方向，None为不等待
    private EnGuideDirection m_enWaitDirection = EnGuideDirection.None;
    private Vector2 m_v2TouchBegin;
    private bool m_bTouch = false;

    public static GuidePanel GetInstance()
    {
        if (m_instance == null)
        {
            string str_name = "GuidePanel";
            ResourceHelper.Instantiate(str_name, "Panel/" + str_name, delegate(string name, Object obj)
            {
                GameObject go = Instantiate(obj) as GameObject;
                go.name = str_name;
                // Without a UIManager the panel stays at the scene root.
                if (UIManager.getInstance() != null)
                {
                    go.transform.parent = UIManager.getInstance().container.transform;
                    go.transform.localScale = Vector3.one;
                }
                m_instance = go.GetComponent<GuidePanel>();
                m_instance.Init();
            }, true, false);
        }
        return m_instance;
    }

    private void Init()
    {
        m_labTips = transform.Find("Lab_tips").GetComponent<UILabel>();
        m_goUp = transform.Find("Spr_up").gameObject;
        m_goDown = transform.Find("Spr_down").gameObject;
        m_goLeft = transform.Find("Spr_left").gameObject;
        m_goRight = transform.Find("Spr_right").gameObject;
        m_goFly = transform.Find("Spr_fly").gameObject;
        m_goSmall = transform.Find("Spr_small").gameObject;
        m_btnContinue = transform.Find("Btn_continue").GetComponent<UIButton>();
        // The continue button ends tap tips the same way a matching swipe ends direction tips.
        EventDelegate.Add(m_btnContinue.onClick, OnTipsDone);
        HideAll();
    }

    void OnDestroy()
    {
        // Only the current instance clears the static, so destroying some other copy leaves it in
        // place.
        if (m_instance == this)
        {
            m_instance = null;
        }
    }

    #region 显示提示
    public void showUpTips(string msg, GuideTipsCallback cb = null, bool b_lockDirection = true)
    {
        ShowDirectionTips(m_goUp, EnGuideDirection.GuideUp, msg, cb, b_lockDirection);
    }

    public void showDownTips(string msg, GuideTipsCallback cb = null, bool b_lockDirection = true)
    {
        ShowDirectionTips(m_goDown, EnGuideDirection.GuideDown, msg, cb, b_lockDirection);
    }

    public void showLeftTips(string msg, GuideTipsCallback cb = null, bool b_lockDirection = true)
    {
        ShowDirectionTips(m_goLeft, EnGuideDirection.GuideLeft, msg, cb, b_lockDirection);
    }

    public void showRightTips(string msg, GuideTipsCallback cb = null, bool b_lockDirection = true)
    {
        ShowDirectionTips(m_goRight, EnGuideDirection.GuideRight, msg, cb, b_lockDirection);
    }

    // 点击继续
    public void showTipeWord(string msg, GuideTipsCallback cb)
    {
        ShowTapTips(null, msg, cb);
    }

    // 点击小摄影狗：由BossNoviceControl结束
    public void showTipeClickDogWord(string msg)
    {
        HideAll();
        ShowWord(msg);
        // No callback is stored, no button shown and m_enWaitDirection stays None, so neither
        // LateUpdate nor the button ends this tip; stopTips or another show method replaces it.
        Game.GetInstance().guideDirection = EnGuideDirection.GuideClikeDog;
    }

    public void showFlyTips()
    {
        ShowTapTips(m_goFly, string.Empty, null);
    }

    public void showSmallTips()
    {
        ShowTapTips(m_goSmall, string.Empty, null);
    }

    public void stopTips()
    {
        HideAll();
        m_callBack = null;
        // A pending callback is dropped without being called.
        Game.GetInstance().guideDirection = EnGuideDirection.None;
    }
    #endregion

    private void ShowDirectionTips(GameObject go_arrow, EnGuideDirection en_direction, string msg, GuideTipsCallback cb, bool b_lockDirection)
    {
        HideAll();
        go_arrow.SetActive(true);
        ShowWord(msg);
        m_callBack = cb;
        m_enWaitDirection = en_direction;
        // Forgets a touch begun before this tip, so a drag already under way cannot complete it.
        m_bTouch = false;
        // Without the lock, guideDirection stays None, yet the arrow shows and the matching swipe
        // still completes the tip.
        Game.GetInstance().guideDirection = b_lockDirection ? en_direction : EnGuideDirection.None;
    }

    private void ShowTapTips(GameObject go_tips, string msg, GuideTipsCallback cb)
    {
        HideAll();
        if (go_tips != null)
        {
            go_tips.SetActive(true);
        }
        ShowWord(msg);
        m_callBack = cb;
        m_btnContinue.gameObject.SetActive(true);
    }

    private void ShowWord(string msg)
    {
        m_labTips.text = msg;
        // Empty text hides the label, as used by the fly and small-game tips.
        m_labTips.gameObject.SetActive(!string.IsNullOrEmpty(msg));
    }

    private void HideAll()
    {
        m_labTips.gameObject.SetActive(false);
        m_goUp.SetActive(false);
        m_goDown.SetActive(false);
        m_goLeft.SetActive(false);
        m_goRight.SetActive(false);
        m_goFly.SetActive(false);
        m_goSmall.SetActive(false);
        m_btnContinue.gameObject.SetActive(false);
        // Clearing the wait direction here stops LateUpdate's polling whenever a tip is hidden or
        // replaced.
        m_enWaitDirection = EnGuideDirection.None;
    }

    /// <summary>
    /// Checked after every Update of the frame, so the player's own control has taken the swipe
    /// while the guided direction was still set.
    /// </summary>
    void LateUpdate()
    {
        if (m_enWaitDirection == EnGuideDirection.None)
        {
            return;
        }
        EnGuideDirection en_input = GetInputDirection();
        if (en_input != EnGuideDirection.None && en_input == m_enWaitDirection)
        {
            OnTipsDone();
        }
    }

    // 与PlayerControl相同的操作：键盘A/D/W/S，或滑动屏幕
    private EnGuideDirection GetInputDirection()
    {
        if (Input.GetKeyDown(KeyCode.A))
            return EnGuideDirection.GuideLeft;
        if (Input.GetKeyDown(KeyCode.D))
            return EnGuideDirection.GuideRight;
        if (Input.GetKeyDown(KeyCode.W))
            return EnGuideDirection.GuideUp;
        if (Input.GetKeyDown(KeyCode.S))
            return EnGuideDirection.GuideDown;

        // Only the first touch is read.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_bTouch = true;
                m_v2TouchBegin = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved && m_bTouch)
            {
                Vector2 v2Dir = touch.position - m_v2TouchBegin;
                // The drag must cover 1/32 of the screen width, e.g. 40 pixels on a 1280-wide
                // screen; the longer axis wins and ties go vertical, so a drag of (30, -50) reads
                // as down. m_bTouch then drops, so one drag gives one swipe.
                if (Vector2.Distance(m_v2TouchBegin, touch.position) >= Screen.width / 32f)
                {
                    m_bTouch = false;
                    if (Mathf.Abs(v2Dir.x) > Mathf.Abs(v2Dir.y))
                        return v2Dir.x > 0 ? EnGuideDirection.GuideRight : EnGuideDirection.GuideLeft;
                    return v2Dir.y > 0 ? EnGuideDirection.GuideUp : EnGuideDirection.GuideDown;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                m_bTouch = false;
            }
        }
        return EnGuideDirection.None;
    }

    private void OnTipsDone()
    {
        // Copied before clearing, so the callback can show the next tip without its own callback
        // being wiped afterwards.
        GuideTipsCallback cb = m_callBack;
        HideAll();
        m_callBack = null;
        Game.GetInstance().guideDirection = EnGuideDirection.None;
        // Time scale is set back to 1 whatever it was before.
        Time.timeScale = 1f;
        if (isSmallGame)
        {
            DataManager.instance.dataAI.m_noviceData.SetSmallGameNovice(SmallGameType, false);
            isSmallGame = false;
            SmallGameType = FunnyGame.None;
        }
        if (cb != null)
        {
            cb(0, string.Empty);
        }
    }
}
