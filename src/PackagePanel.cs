/*
 * A purchase popup for one of four gift packages, chosen by PackageControl's current show type.
 * Awake reads that type to pick the background sprite and an analytics name, takes the package's
 * item list, styles the price tip and hooks the background button to the pay SDK when that pay
 * point allows it. A click calls Pay with the package type and price. On success OnPaySuccess
 * grants the package: an unlock flag for the resource and revive packages, otherwise each listed
 * item. It then updates the package view stage, saves data, logs the purchase and closes the panel
 * through UIManager and PackageControl.
 */
using System.Collections.Generic;
using UnityEngine;

public class PackagePanel : PanelBase
{
    /// <summary>
    /// Item type to count, taken from PackageControl in Awake; OnPaySuccess grants exactly these
    /// entries.
    /// </summary>
    private Dictionary<EnPackageItemType, int> m_dicItem = new Dictionary<EnPackageItemType, int>();
    /// <summary>
    /// Analytics event name for this package; it stays empty when the show type matches none of the
    /// four branches in Awake.
    /// </summary>
    private string m_strPackageName = string.Empty;
    void Awake()
    {
        Transform trsBg = this.transform.Find("Spr_bg");
        UISprite bgSprite = trsBg.Find("Spr_ditu").GetComponent<UISprite>();
        // Each branch swaps the background sprite and sets the analytics name; an unmatched show
        // type keeps the sprite set on the prefab.
        if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.ResourcePackage)
        {
            bgSprite.spriteName = "zylb_wx";
            m_strPackageName = "无限资源礼包";
        }
        else if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.RevivePacakge)
        {
            bgSprite.spriteName = "fhlb_wx";
            m_strPackageName = "无限复活礼包";
        }
        else if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.ChildPackage)
        {
            bgSprite.spriteName = "libao_mengwa";
            m_strPackageName = "萌娃礼包";
        }
        else if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.NaerPackage)
        {
            bgSprite.spriteName = "libao_nae";
            m_strPackageName = "哪鹅礼包";
        }
        // Taken at open, so the reward loop in OnPaySuccess works on the list that was current
        // when the panel appeared.
        m_dicItem = PackageControl.GetInstance().GetItemList();
        bool isOpen = false;
        isOpen = SdkMgr.GetMgr().Pay.GetIsOpen("1");
        isOpen = false;
        // If Lab_tips exists but carries no UILabel, the price text and styling are skipped.
        UILabel label = this.transform.Find("Lab_tips").GetComponent<UILabel>();
        if (label != null)
        {
            label.gameObject.SetActive(isOpen);
            float money = PackageControl.GetInstance().GetPackageMoney();
            // Telecom billing gets smaller black text; other pay types keep the prefab's font size
            // and colour.
            if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
            {
                label.fontSize = 18;
                label.color = Color.black;
            }
            // The price is joined in with default float formatting, so a price of 6 shows as 6 and
            // 0.5 as 0.5.
            label.text = "仅需" + money + "元,点击下方按钮产生扣费,信息费\n由合作方代收,客服热线4001234567";
        }
        // Logged on every open, before any purchase; OnPaySuccess logs its success event under the
        // same name.
        DataEyeSDK.instance.CustomEvent(m_strPackageName, "点击");
        SetBgBtnCallBack();
    }
    /// <summary>
    /// Wires the background button to OnGetPackage only when buying is allowed. Each show type maps
    /// to a pay point key, that key is asked whether it is open, and Telecom or Unicom billing
    /// forces the answer to false. When the answer is false the button gets no purchase handler
    /// from this class at all.
    /// </summary>
    void SetBgBtnCallBack()
    {
        Dictionary<EnPackageViewType, string> dicBtn = new Dictionary<EnPackageViewType, string>();
        dicBtn.Add(EnPackageViewType.ResourcePackage, "31");
        dicBtn.Add(EnPackageViewType.RevivePacakge, "32");
        dicBtn.Add(EnPackageViewType.ChildPackage, "33");
        dicBtn.Add(EnPackageViewType.NaerPackage, "34");
        string btnKey = null;
        // A show type outside the map leaves btnKey null, which skips the SDK query and keeps
        // purchase off.
        if (dicBtn.ContainsKey(PackageControl.GetInstance().m_enShowType))
        {
            btnKey = dicBtn[PackageControl.GetInstance().m_enShowType];
        }
        bool isMmOpen = false;
        if (btnKey != null)
            isMmOpen = SdkMgr.GetMgr().Pay.GetIsOpen(btnKey);
        if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom ||
            SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Unicom)
        {
            isMmOpen = false;
        }
        if (isMmOpen)
        {
            // Awake runs once per component, so the handler is added once per panel instance.
            UIButton btn = this.transform.Find("Btn_bg").GetComponent<UIButton>();
            EventDelegate.Add(btn.onClick, this.OnGetPackage);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Hides the panel through UIManager first, then lets PackageControl run its close handling; a
    /// successful purchase also ends here.
    /// </summary>
    public void OnClosePanel()
    {

        UIManager.getInstance().activePanel("PackagePanel", false, false, false, false);
        PackageControl.GetInstance().OnCloseViewDo();
    }
    public void OnGetPackage()
    {
        // The price is read again from PackageControl, the same source the tip label used.
        float money = PackageControl.GetInstance().GetPackageMoney();
        // The show type's enum value is passed as the product id, and OnPaySuccess is given as the
        // success callback.
        SdkMgr.GetMgr().Pay.Pay("package", false, (int)PackageControl.GetInstance().m_enShowType, money, OnPaySuccess,string.Empty);
    }

    /// <summary>
    /// Grants the package after the SDK reports payment. Resource and revive packages only set a
    /// permanent flag on the AI data; every other type walks m_dicItem and applies each entry by
    /// its item type. Then, for any type, it records the view stage, saves, reports analytics and
    /// closes the panel.
    /// </summary>
    private void OnPaySuccess()
    {
        if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.ResourcePackage)
        {
            // Sets the flag, then refreshes the money display if one exists and the character
            // list's resource button.
            DataManager.instance.dataAI.m_bIsInfiniteResource = true;
            if (MoneyPanel.instance != null)
                MoneyPanel.instance.OnUpdateWuXian();
            CharacterListPanel.instance.OnUpdateInfiniteResouceBtn();
        }
        else if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.RevivePacakge)
        {
            DataManager.instance.dataAI.m_bIsInfiniteRevive = true;
        }
        else
        {
            // An entry's count is used only by diamond, star, heart and tool items; unlock-style
            // entries ignore it and raise a level by exactly one.
            foreach (KeyValuePair<EnPackageItemType, int> kv in m_dicItem)
            {
                EnPackageItemType enType = kv.Key;
                int num = kv.Value;
                int index = -1;
                switch (enType)
                {
                    case EnPackageItemType.ChildAnjila:
                        int anjilaId = 5;
                        // A pet gets a level only when already unlocked: an unlocked pet at level
                        // 2 goes to 3, a locked one is left alone.
                        if (!PetManager.instance.petList[anjilaId].isLock)
                        {
                            PetManager.instance.upLevel(anjilaId, PetManager.instance.petList[anjilaId].petConfigData_Ability.level + 1);
                        }
                        break;
                    case EnPackageItemType.NaerCaptain:
                        index = 8;
                        // A character is raised only while its level is below zero, so -1 becomes
                        // 0 and a character at 0 or above is untouched.
                        if (CharacterManager.instance.characterList[index].level < 0)
                        {
                            CharacterManager.instance.upLevel(index,CharacterManager.instance.characterList[index].level + 1);
                        }
                        break;
                    case EnPackageItemType.NaerChief:
                        index = 6;
                        if (CharacterManager.instance.characterList[index].level < 0)
                        {
                            CharacterManager.instance.upLevel(index, CharacterManager.instance.characterList[index].level + 1);
                        }
                        break;
                    case EnPackageItemType.Diamonds:
                        DataManager.instance.dataAI.diamond += num;
                        break;
                    case EnPackageItemType.Heart:
                        DataManager.instance.dataAI.m_heartData.OnAddHeart(num);
                        break;
                    // Has no effect in this panel.
                    case EnPackageItemType.HeartMax:
                        break;
                    case EnPackageItemType.NaerShip:
                        index = 3;
                        if (CharacterManager.instance.characterList[index].level < 0)
                        {
                            CharacterManager.instance.upLevel(index, CharacterManager.instance.characterList[index].level + 1);
                        }
                        break;
                    case EnPackageItemType.Stars:
                        DataManager.instance.dataAI.star += num;
                        break;
                    case EnPackageItemType.ChildTian:
                        int tianId = 3;
                        if (!PetManager.instance.petList[tianId].isLock)
                        {
                            PetManager.instance.upLevel(tianId, PetManager.instance.petList[tianId].petConfigData_Ability.level + 1);
                        }
                        break;
                    case EnPackageItemType.Tools:
                        // A tools entry passes its count for two item ids at once, so a count of 3
                        // is applied to each.
                        int starId = ItemMannger.instance.starlessItem_constId;
                        DataManager.instance.upDataToolAoto(starId, num);

                        int naeId = ItemMannger.instance.naeBroadItem_constId;
                        DataManager.instance.upDataToolAoto(naeId, num);
                        break;
                    case EnPackageItemType.ChildAll:
                        // Same unlock rule as the single-pet cases, applied to every pet by list
                        // index.
                        int petCount = PetManager.instance.petList.Count;
                        for (int i = 0; i < petCount; i++)
                        {
                            if (!PetManager.instance.petList[i].isLock)
                            {
                                PetManager.instance.upLevel(i, PetManager.instance.petList[i].petConfigData_Ability.level + 1);
                            }
                        }
                        break;
                    case EnPackageItemType.NaerAll:
                        // Same rule as the single-character cases: each character below level zero
                        // is raised by one.
                        int procoatCount = CharacterManager.instance.characterList.Count;
                        for (int i = 0; i < procoatCount; i++)
                        {
                            if (CharacterManager.instance.characterList[i].level < 0)
                            {
                                CharacterManager.instance.upLevel(i, CharacterManager.instance.characterList[i].level + 1);
                            }
                        }
                        break;

                    default:
                        break;
                }
                // These checks run after every entry, not once after the loop.
                AchieveManager.instance.JudgeUIAchieveComplete();
                MainTaskManager.GetInstance().JudgeUIComplete();

            }
            // The currency display refresh happens once, after all entries, and only on this
            // branch.
            MoneyPanel.UpdateCurrentShow();
        }

        // Runs for every package type, setting this type's view stage to false.
        DataManager.instance.dataAI.m_packageData.SetPackageViewStage(PackageControl.GetInstance().m_enShowType, false);

        if (PackageControl.GetInstance().m_enShowType == EnPackageViewType.NaerPackage)
        {
            // Only the Naer package has a button on the character list to refresh.
            CharacterListPanel.instance.OnUpdateNaerPackageBtn();
        }


        // Saved after all reward changes, so the grant and the stage update are stored together.
        DataManager.instance.SaveData();

        // Success analytics reuse the open event's name, plus a charge record at the current
        // package price.
        DataEyeSDK.instance.CustomEvent(m_strPackageName, "购买成功");
        DataEyeSDK.instance.onChargeOnlySuccess(PackageControl.GetInstance().GetPackageMoney(), "手机充值");
        // Closing last also triggers PackageControl.OnCloseViewDo.
        OnClosePanel();
    }
}
