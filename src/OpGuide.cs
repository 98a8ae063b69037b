using UnityEngine;

/// <summary>
/// The basic guide's handlers (BasicOpGuide). Time is frozen when a marker is reached; each
/// handler shows its hint, and OpStateMonitor keeps time stopped until the player swipes the shown
/// way (or taps, for the prop hint); then time runs again.
/// </summary>
public class OpGuide : IOperation
{
    // 正在等待的操作
    private OpState m_enState = OpState.None;

    public void OpStateMonitor()
    {
        if (m_enState == OpState.None)
        {
            return;
        }
        // 一直停住，直到提示完成
        Time.timeScale = 0;
    }

    public OpState OpLeft(string msg)
    {
        m_enState = OpState.Left;
        GuidePanel.GetInstance().showLeftTips(msg, OnOpDone);
        return m_enState;
    }

    public OpState OpRight(string msg)
    {
        m_enState = OpState.Right;
        GuidePanel.GetInstance().showRightTips(msg, OnOpDone);
        return m_enState;
    }

    public OpState OpUp(string msg)
    {
        m_enState = OpState.Up;
        GuidePanel.GetInstance().showUpTips(msg, OnOpDone);
        return m_enState;
    }

    public OpState OpDown(string msg)
    {
        m_enState = OpState.Down;
        GuidePanel.GetInstance().showDownTips(msg, OnOpDone);
        return m_enState;
    }

    // 星爸协助：点击继续后获得吸星星道具
    public OpState OpPropAbsorb(string msg)
    {
        m_enState = OpState.Any;
        GuidePanel.GetInstance().showTipeWord(msg, OnPropAbsorbDone);
        return m_enState;
    }

    private void OnOpDone(int n_value, string str_value)
    {
        m_enState = OpState.None;
        Time.timeScale = 1;
    }

    private void OnPropAbsorbDone(int n_value, string str_value)
    {
        OnOpDone(n_value, str_value);
        PropControler.GetInstance().OnBeginPropByType(PropsState.AbsorbStars, false);
    }
}
