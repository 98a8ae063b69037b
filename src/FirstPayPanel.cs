/*
 * Offers a one-time paid bundle: Pay sends a 10-unit order to the SDK, and the SDK's success
 * callback runs PaySuccess. PaySuccess records analytics, grants the bundle, saves and closes the
 * panel. On Start, the isFirstPay flag in DataManager decides whether the panel closes itself at
 * once. All rewards are written to dataAI before a single SaveData, and the achievement and task
 * checks run after the grants so they see the new totals.
 */
using UnityEngine;

public class FirstPayPanel : PanelBase {
    //==============初始化配置=================
    void Start() {
        // 如果已经充值就直接关闭下面的充值提示
        if (DataManager.instance.dataAI.isFirstPay) {
            Close();
            // Start passes -1 here, while PaySuccess passes the rewarded character index 3.
            CharacterListPanel.instance.UpdateFirstPayBtn(-1);
        }
    }

    // 关闭
    public void Close() {
        UIManager.getInstance().activePanel("FirstPayPanel", false);
        Sound.getInstance().Play("voice_click");
    }
    // 充值
    public void Pay() {
        float num = 10;
        // PaySuccess runs only from this callback, so nothing is granted unless the SDK reports
        // success. The click event and sound below run straight away either way.
        SdkMgr.GetMgr().Pay.Pay("firstpay", false, 0, num, () => {
            PaySuccess();
        }, string.Empty);
        DataEyeSDK.instance.CustomEvent("首充礼包", "点击");
        Sound.getInstance().Play("voice_click");
    }
    // 充值后回调
    void PaySuccess() {
        if (!DataManager.instance.dataAI.isFirstPay) {
            DataManager.instance.dataAI.isFirstPay = true;
        }
        DataManager.instance.dataAI.m_mainTaskData.buyDiamondNum += 1;

        DataEyeSDK.instance.gainDiamond("首充礼包", 120);

        DataEyeSDK.instance.ItemBuy(ItemMannger.instance.itemList[ItemMannger.instance.starlessItem_constId].name, "消耗品", 5, 0, "RMB", "首充礼包");
        DataEyeSDK.instance.ItemBuy(ItemMannger.instance.itemList[ItemMannger.instance.naeBroadItem_constId].name, "消耗品", 5, 0, "RMB", "首充礼包");

        DataEyeSDK.instance.CustomEvent("首充礼包", "购买成功");

        DataEyeSDK.instance.onChargeOnlySuccess(10, "手机充值");

        #region 数据变更
        int characterIndex = 3;
        // Character 3 is raised only while its level is below zero; from level -1, upLevel
        // receives 0. A character at level 0 or higher is left unchanged.
        if (CharacterManager.instance.characterList[characterIndex].level < 0) {
            CharacterManager.instance.upLevel(characterIndex, (CharacterManager.instance.characterList[characterIndex].level + 1));
        }

        int petIndex = 3;
        // Pet 3 gains one level only if it is already unlocked; a locked pet stays locked.
        if (!PetManager.instance.petList[petIndex].isLock) {
            PetManager.instance.upLevel(petIndex, (PetManager.instance.petList[petIndex].petConfigData_Ability.level + 1));
        }

        DataManager.instance.upDataToolAoto(ItemMannger.instance.starlessItem_constId, 5);
        DataManager.instance.upDataToolAoto(ItemMannger.instance.naeBroadItem_constId, 5);

        DataManager.instance.dataAI.diamond += 50;
        DataManager.instance.dataAI.star += 20000;
        DataManager.instance.dataAI.m_heartData.OnAddHeart(10);

        AchieveManager.instance.JudgeUIAchieveComplete();
        MainTaskManager.GetInstance().JudgeUIComplete();

        // Saving comes after every grant and check, so one SaveData stores all of them.
        DataManager.instance.SaveData();

        //UI变更
        CharacterListPanel.instance.UpdateFirstPayBtn(characterIndex);
        MoneyPanel.UpdateCurrentShow();

        Close();

        Sound.getInstance().Play("voice_libao");
        #endregion
    }
}
