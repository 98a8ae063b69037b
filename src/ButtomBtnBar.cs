/*
 * Wires the bottom bar's buttons, plus a rank button found elsewhere in the scene, to callbacks
 * that change which panel UIManager shows. CharacterListPanel.accessName is shared state naming
 * the panel now open. Each switch hides that panel, activates the target, then records the target
 * as the new value, and this order matters.
 */
using UnityEngine;

public class ButtomBtnBar : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {

        UIButton backBtn = transform.Find("SprBarBg/BtnBack").GetComponent<UIButton>();
        EventDelegate.Add(backBtn.onClick, onBackBtnCallBack);

        UIButton mapBtn = transform.Find("SprBarBg/BtnMap").GetComponent<UIButton>();
        EventDelegate.Add(mapBtn.onClick, onMapBtnCallBack);

        UIButton taskBtn = transform.Find("SprBarBg/BtnTask").GetComponent<UIButton>();
        EventDelegate.Add(taskBtn.onClick, onTaskBtnCallBack);

        UIButton achievementBtn = transform.Find("SprBarBg/BtnAchievement").GetComponent<UIButton>();
        EventDelegate.Add(achievementBtn.onClick, onAchievementBtnCallBack);

        UIButton babyBtn = transform.Find("SprBarBg/BtnBaby").GetComponent<UIButton>();
        EventDelegate.Add(babyBtn.onClick, onBabyBtnCallBack);

        // The rank button is found by an absolute scene path, not under this bar, so the
        // MoneyPanel hierarchy must already exist when Awake runs.
        UIButton rankBtn = GameObject.Find("MoneyPanel/Sprite/RankButton").GetComponent<UIButton>();
        EventDelegate.Add(rankBtn.onClick, onRankBtnCallBack);
    }

    /// <summary>
    /// This switch has no guard against the current panel, so pressing it while the character list
    /// is open hides that same panel and then activates it again.
    /// </summary>
    void onBackBtnCallBack()
    {
        UIManager.getInstance().activePanel(CharacterListPanel.accessName, false);
        UIManager.getInstance().activePanel("CharacterListPanel");
        CharacterListPanel.accessName = "CharacterListPanel";
    }

    void onMapBtnCallBack()
    {
        // Only opens the placeholder panel and leaves accessName unchanged, so the next switch
        // still hides the panel recorded before.
        UIManager.getInstance().activePanel("NotYetPanel");


    }

    void onTaskBtnCallBack()
    {
        if (CharacterListPanel.accessName != "TaskPanel")
        {
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false);
            UIManager.getInstance().activePanel("TaskPanel");
            CharacterListPanel.accessName = "TaskPanel";
        }
    }

    void onBabyBtnCallBack()
    {
        if (CharacterListPanel.accessName != "PetPanel")
        {
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false);
            UIManager.getInstance().activePanel("PetPanel");
            CharacterListPanel.accessName = "PetPanel";
        }
    }

    void onAchievementBtnCallBack()
    {
        if (CharacterListPanel.accessName != "AchievementPanel")
        {
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false);
            UIManager.getInstance().activePanel("AchievementPanel");
            CharacterListPanel.accessName = "AchievementPanel";
        }
    }

    void onRankBtnCallBack()
    {
        if (CharacterListPanel.accessName != "RankListPanel")
        {
            // Both calls here pass an extra false, as TaskPanel's tab switches do, while the other
            // buttons use the two-argument form.
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false);
            UIManager.getInstance().activePanel("RankListPanel", true, false);
            CharacterListPanel.accessName = "RankListPanel";
        }
    }
}
