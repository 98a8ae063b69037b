/*
 * One-time starter gift: the Get button marks the gift as claimed and adds three free revives. If
 * character 1 is still at level -1, it also raises that character to level 0 and centres the
 * character list on it before the panel closes.
 */
using UnityEngine;

public class GiftPanel : PanelBase
{
    void Awake()
    {
        UIButton btn_get = transform.Find("wid_con/Btn_Get").GetComponent<UIButton>();
        EventDelegate.Add(btn_get.onClick, OnGetGift);
    }

    void Start()
    {
        Sound.getInstance().Play("voice_naezhi");
    }

    public void OnGetGift()
    {
        DataManager.instance.dataAI.m_bIsGetGift = true;                                //已领取新手礼包标记
        DataManager.instance.dataAI.m_nFreeRelive += 3;                                 //获取三次免费复活次数

        if(CharacterManager.instance.characterList[1].level == -1)
        {
            CharacterManager.instance.upLevel(1, CharacterManager.instance.characterList[1].level + 1);
            CharacterListPanel.instance.OnCharacterCenterByIndex(1);
        }

        UIManager.getInstance().activePanel("GiftPanel", false);
        Sound.getInstance().Play("voice_denglu");
    }
}
