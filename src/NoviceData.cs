/*
 * Holds the tutorial flags for the game: one per boss kind, one per props state and one per small
 * game kind, plus a first-run flag, all starting true. Each getter and setter converts the enum
 * value to an int and uses it as a list index.
 */
using System.Collections.Generic;

public class NoviceData 
{
    //日常游戏新手引导
	public List<bool> m_listBossNovice = new List<bool>();
    //道具新手引导
    public List<bool> m_listToolsNovice = new List<bool>();
    //小关卡新手引导
    public List<bool> m_listSmallGameNovice = new List<bool>();
    //boss新手引导第一次运行
    public bool m_bFristRun = true;

    public NoviceData()
    {
        // Each list's length is the int value of its enum's Max member, so a Max of 3 gives
        // entries at indexes 0 to 2.
        for (int i = 0; i < (int)EnBossKind.EnBossKindMax; ++i)
        {
            m_listBossNovice.Add(true);
        }
        m_listBossNovice.TrimExcess();


        for (int i = 0; i < (int)PropsState.EmPropsStateMax; ++i)
        {
            m_listToolsNovice.Add(true);
        }
        m_listToolsNovice.TrimExcess();


        for (int i = 0; i < (int)FunnyGame.EnPropsKindMax; ++i)
        {
            m_listSmallGameNovice.Add(true);
        }
        m_listSmallGameNovice.TrimExcess();
        m_bFristRun = true;
    }

    public bool GetSmallGameNovice(FunnyGame en_funnyGame)
    {
        bool b_result = false;
        int n_funnyGame = (int)en_funnyGame;
        // An index at or past the list's Count makes the List indexer throw
        // ArgumentOutOfRangeException; the same holds for the other getters and setters except
        // GetToolsNovice.
        b_result = m_listSmallGameNovice[n_funnyGame];
        return b_result;
    }

    public void SetSmallGameNovice(FunnyGame en_funnyGame, bool b_value)
    {
        int n_funnyGame = (int)en_funnyGame;
        m_listSmallGameNovice[n_funnyGame] = b_value;
    }

    public bool GetToolsNovice(PropsState en_propsState)
    {
        bool b_result = false;
        int n_tools = (int)en_propsState;
        // Only this getter checks the range, returning false instead of throwing.
        if (n_tools < m_listToolsNovice.Count)
        {
            b_result = m_listToolsNovice[n_tools];
        }
        return b_result;
    }
    public void SetToolsNovice(PropsState en_propsState, bool b_value)
    {
        int n_tools = (int)en_propsState;
        m_listToolsNovice[n_tools] = b_value;
    }

    public bool GetBossNovice(EnBossKind en_bossKind)
    {
        bool b_result = false;
        int n_bossKind = (int)en_bossKind;
        b_result = m_listBossNovice[n_bossKind];
        return b_result;
    }


    public void SetBossNovice(EnBossKind en_bossKind,bool b_value)
    {
        int n_bossKind = (int)en_bossKind;
        m_listBossNovice[n_bossKind] = b_value;
    }

    public bool GetIsFristRun()
    {
        return m_bFristRun;
    }

    public void SetIsFristRun(bool b_isFrist)
    {
        m_bFristRun = b_isFrist;
    }

}
