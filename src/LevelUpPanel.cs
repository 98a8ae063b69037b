/*
 * Shows the level-up screen for the character or pet selected by the two static fields, comparing
 * current and next-level ability text and cost. Update polls that entry's level every eighth frame
 * through checkIsUpdate. A change refreshes the labels via updateShowInfo and, except on the first
 * check from Start, replays the star effect coroutine. Reaching the level cap closes the panel.
 * updateShowInfo sets isClick_b, which levelUpCallback clears so one request goes out per refresh.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Baby.Model;
using XmlConfig.Bean;

[AddComponentMenu("Baba/UI/Panel/LevelUpPanel")]
public class LevelUpPanel : PanelBase
{
	/// <summary>
	/// 角色是T or 宠物是F?
	/// </summary>
	public static bool isCharT_PetF_b = true;
	/// <summary>
	/// 查看的是谁的详细信息
	/// </summary>
	public static int index_n = -1;
	
	Transform beforeStars_tran;
	Transform afterStars_tran;
	
	UILabel 	beforeAble_lab;
	UILabel 	afterAble_lab;
	
	UILabel 	costNum_lab;
	UISprite costType_spr;
	/// <summary>
	/// Starts at -2 so the first successful check sees a change and fills the labels.
	/// </summary>
	int currLevel_n = -2;
	int maxLevel_n = 10;
	bool isClick_b = false;
	
	GameObject surroundEff_obj;
	GameObject starUpEff_obj;
	Transform starUpEffChlid_tran;
	Vector3 starUpEffChlidPos_vec3;
	
	private void Awake()
	{
		Transform trans = transform;
		this.beforeStars_tran = trans.FindChild("bg/LevelStar_before");
		this.afterStars_tran = trans.FindChild("bg/LevelStar_after");
		
		this.beforeAble_lab = trans.FindChild("bg/up1_lab").GetComponent<UILabel>();
		this.afterAble_lab = 	trans.FindChild("bg/up2_lab").GetComponent<UILabel>();
		
		this.costNum_lab = 		trans.FindChild("bg/label_spr/cost_lab").GetComponent<UILabel>();
		this.costType_spr = 	trans.FindChild("bg/label_spr/cost_lab/icon_spr").GetComponent<UISprite>();
		
		this.surroundEff_obj = trans.FindChild("bg/surround_eff").gameObject;
		this.starUpEff_obj = trans.FindChild("bg/LevelStar_after/starUp_eff").gameObject;
		this.starUpEffChlid_tran = this.starUpEff_obj.transform.FindChild("effect_star02/effect_star03");
		this.starUpEffChlidPos_vec3 = this.starUpEffChlid_tran.localPosition;
	}
	
	void Start()
	{
		checkIsUpdate(false);
	}
	
	void Update()
	{
		if(Time.frameCount % 8 == 0)
		{
			checkIsUpdate();
		}
	}
	
	/// <summary>
	/// Start passes false so the initial fill plays no effect; Update's polls use the default and
	/// animate real level changes.
	/// </summary>
	void checkIsUpdate(bool isShowUpEffect_b = true)
	{
		if(index_n < 0) return;
		
		int currLevel_n;
		if(isCharT_PetF_b)//角色
		{
			// An index beyond the list ends the check silently; updateShowInfo indexes without
			// this guard, so it relies on reaching it only from here.
			if(CharacterManager.instance.characterList.Count < index_n + 1)	return;
			currLevel_n = CharacterManager.instance.characterList[index_n].level;
		}
		else//宠物
		{
			if(PetManager.instance.petList.Count < index_n + 1)	return;
			currLevel_n = PetManager.instance.petList[index_n].level;
		}
		// With maxLevel_n 10, a level of 10 or more has no next level to show, so the panel closes
		// instead.
		if(currLevel_n >= maxLevel_n)
		{
			Close();
			return;
		}
		
		if(currLevel_n != this.currLevel_n)
		{
			this.currLevel_n = currLevel_n;
			updateShowInfo();
			if(isShowUpEffect_b == true)
			{
				// Stopping by name first restarts the effect rather than stacking two runs when
				// levels change quickly.
				this.StopCoroutine("showLevelUpEffect");
				this.StartCoroutine("showLevelUpEffect");
			}
		}
	}
	
	/// <summary>
	/// Plays only if a "LevelStar" child matching the new level exists under the after-stars group.
	/// It shows the surround effect, hides the star effect, waits one frame and then 2.6 seconds,
	/// and hides the surround effect again.
	/// </summary>
	IEnumerator showLevelUpEffect()
	{
		int num = this.currLevel_n;
		Transform star_tran = afterStars_tran.FindChild("LevelStar" + num);
		if(star_tran)
		{
			if(surroundEff_obj.activeSelf == false)
			{
				surroundEff_obj.SetActive(true);
			}
			
			starUpEff_obj.SetActive(false);
			yield return 0;
			
			yield return new WaitForSeconds(2.6f);
			surroundEff_obj.SetActive(false);
		}
	}
	
	public static void OpenPanel()
	{
		UIManager.getInstance().activePanel("LevelUpPanel", true, true, false);
	}
	/// <summary>
	/// Re-arms levelUpCallback, then fills both descriptions, the two level labels and the cost.
	/// </summary>
	public void updateShowInfo()
	{
		isClick_b = true;
		string beforeAbleInfo;//技能描述
		string afterAbleInfo;
		int currLevel = 0;
		int consumeNum = 0;
		string resIconName = null;

		if(isCharT_PetF_b)//角色
		{
			beforeAbleInfo = CharacterManager.instance.characterList[index_n].characterConfigData_Ability.explain_base+"\n"+
				CharacterManager.instance.characterList[index_n].characterConfigData_Ability.explain_special;
			afterAbleInfo = CharacterManager.instance.characterList[index_n].characterConfigData_Ability_next.explain_base+"\n"+
				CharacterManager.instance.characterList[index_n].characterConfigData_Ability_next.explain_special;
			currLevel = CharacterManager.instance.characterList[index_n].level;
			
			// Cost currency is chosen in order diamond, star, RMB, the first nonzero one winning;
			// for example up_diamond 0 and up_star 50 gives icoStar and "50". If all are zero the
			// sprite keeps its previous name and the cost reads 0.
			if(CharacterManager.instance.characterList[index_n].characterConfigData_Ability.up_diamond != 0)
			{
				resIconName = "icoDiamond";
				consumeNum = CharacterManager.instance.characterList[index_n].characterConfigData_Ability.up_diamond;
			}
			else if(CharacterManager.instance.characterList[index_n].characterConfigData_Ability.up_star != 0)
			{
				resIconName = "icoStar";
				consumeNum = CharacterManager.instance.characterList[index_n].characterConfigData_Ability.up_star;
			}
			else if(CharacterManager.instance.characterList[index_n].characterConfigData_Ability.up_RMB != 0)
			{
				resIconName = "icoRMB";
				consumeNum = CharacterManager.instance.characterList[index_n].characterConfigData_Ability.up_RMB;
			}
		}
		else//宠物
		{
			beforeAbleInfo = PetManager.instance.petList[index_n].petConfigData_Ability.explain_base_one+"\n"+
				PetManager.instance.petList[index_n].petConfigData_Ability.explain_base_two ;
			afterAbleInfo = PetManager.instance.petList[index_n].petConfigData_Ability_next.explain_base_one+"\n"
				+ PetManager.instance.petList[index_n].petConfigData_Ability_next.explain_base_two ;
			currLevel = PetManager.instance.petList[index_n].level;

			// Pets test for values above zero where characters test for nonzero, so a negative pet
			// cost is skipped.
			if(PetManager.instance.petList[index_n].petConfigData_Ability.up_diamond > 0)
			{
				resIconName = "icoDiamond";
				consumeNum = PetManager.instance.petList[index_n].petConfigData_Ability.up_diamond;
			}
			else if(PetManager.instance.petList[index_n].petConfigData_Ability.up_star > 0)
			{
				resIconName = "icoStar";
				consumeNum = PetManager.instance.petList[index_n].petConfigData_Ability.up_star;
			}
			else if(PetManager.instance.petList[index_n].petConfigData_Ability.up_RMB > 0)
			{
				resIconName = "icoRMB";
				consumeNum = PetManager.instance.petList[index_n].petConfigData_Ability.up_RMB;
			}
		}
		
		beforeAble_lab.text = beforeAbleInfo;
		afterAble_lab.text = afterAbleInfo;
		
		setLevelShow(beforeStars_tran, currLevel);
		setLevelShow(afterStars_tran, currLevel+1);
		
		bool isRMBType = false;
		if(resIconName != null)
		{
			costType_spr.spriteName = resIconName;
			// RMB prices hide the icon and instead append the yuan unit to the number.
			if(resIconName.Equals("icoRMB"))
			{
				costType_spr.enabled = false;
				isRMBType = true;
			}
			else{
				costType_spr.enabled = true;
				isRMBType = false;
			}
		}
		costNum_lab.text = consumeNum.ToString();
		if(isRMBType == true)
		{
			costNum_lab.text += "元";
		}
	}
	
	/// <summary>
	/// For a level of 3 the before group reads "Lv.3" and the after group "Lv.4".
	/// </summary>
	void setLevelShow(Transform stars_tran, int level_n)
	{
		UILabel lv_lab = stars_tran.Find("Lab_lv").GetComponent<UILabel>();
		lv_lab.text = "Lv."+level_n;
	}
	
	public void Close()
	{
		Sound.getInstance().Play("voice_click");
		UIManager.getInstance().activePanel("LevelUpPanel", false, false, false);
	}
	
	public void levelUpCallback()
	{
		// Ignores repeat clicks until the next level change calls updateShowInfo again.
		if(isClick_b == false) return;
		isClick_b = false;
		Sound.getInstance().Play("voice_click");
		// The actual upgrade goes to the owning list panel, which is expected to raise the level
		// that the next poll then detects.
		if(isCharT_PetF_b)
		{
			CharacterListPanel.instance.ClickLevel();
		}
		else
		{
			PetPanel.instance.intimacyBtnClick();
		}
	}
}
