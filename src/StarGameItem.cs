/*
 * Behaviour of one spawned star-game pickup. It is collected either at the end of the iTween move
 * started by AborsbStart or at once when the player's body touches it during an active fly-up.
 * AborsbComplete finds its type by matching its object name against StarGameConfig's map, applies
 * the reward, then deactivates it, which lets StarGameConfig unload it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



//每个star 配置表item 的属性
public class StarGameItem : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Equals("playerBody"))
		{
			FlyUpGetStarControl flyUpControl =
				PlayerControl.Pc.PlayerRigid.gameObject.GetComponent<FlyUpGetStarControl>();
			if (flyUpControl != null)
			{
				// Only while the fly-up hasn't stopped: any running tween on this item is cleared
				// so collection happens once, here.
				if (!flyUpControl.m_bIsSotp)
				{
					PlayerControl.Pc.ClearAllItweens(this.gameObject);
					
					
					AborsbComplete();
				}
			}
		}
	}
	
	/// <summary>
	/// Moves linearly at speed 8 to the parent's local origin and calls AborsbComplete on arrival.
	/// </summary>
	public void AborsbStart()
	{
		Hashtable tempArgs = new Hashtable();
		
		tempArgs.Add("isLocal", true);
		tempArgs.Add("position", Vector3.zero);
		tempArgs.Add("speed", 8);
		tempArgs.Add("easetype", iTween.EaseType.linear);
		tempArgs.Add("oncomplete", "AborsbComplete");
		
		iTween.MoveTo(this.gameObject, tempArgs);
	}
	
	
	private void AborsbComplete()
	{
		//加到player 相关的分数中
		
		StarItemType starType = StarItemType.Nont;
		// A name that matches no value keeps the type Nont, which falls to default: no reward,
		// only deactivation.
		foreach(KeyValuePair<StarItemType, string> kv in StarGameConfig._dicTypeName)
		{
			if (kv.Value == this.gameObject.name)
			{
				starType = kv.Key;
				break;
			}
		}
		
		
		FlyUpGetStarControl flyUpControl =
				PlayerControl.Pc.PlayerRigid.gameObject.GetComponent<FlyUpGetStarControl>();
		
		switch(starType)
		{
		case StarItemType.SmallDiamond: //小钻石
			
			StarMgr.GetInstance().PlayStarSound("xingxing");
			PlayerControl.Pc.IncreaseStarEffectCall(this.transform, true, false, false);
			Game.GetInstance().AddSmallGemNum(1);
			break;
		case StarItemType.SmallStar: //小星星
			
			StarMgr.GetInstance().PlayStarSound("xingxing");
			PlayerControl.Pc.IncreaseStarEffectCall(this.transform, true, true, false);
			MainScenePanel.Msp.ShowCurStar((int)Game.GetInstance().CurrantStar);
			break;
		case StarItemType.BigDiamond: //大钻
			
			StarMgr.GetInstance().PlayStarSound("xingxing");
			PlayerControl.Pc.IncreaseStarEffectCall(this.transform, true, false, false);
			Game.GetInstance().AddBigGenNum(1);
			break;
		case StarItemType.BigStar: //大星星
			
			StarMgr.GetInstance().PlayStarSound("xingxing");
			PlayerControl.Pc.IncreaseStarEffectCall(this.transform, true, true, true);
			MainScenePanel.Msp.ShowCurStar((int)Game.GetInstance().CurrantStar);
			break;
		// Dogs and gifts end the fly-up; gifts also add a gift and its icon.
		case StarItemType.Dog: //狗
			if (flyUpControl != null)
			{
				flyUpControl.FlyUpEnd();
			}
			break;
		case StarItemType.Gift: //礼包

			GameGiftControl.GetInstance().AddGameGift();
			if (MainScenePanel.Msp != null)
			{
				MainScenePanel.Msp.OnAddGiftIcon();
			}

			if (flyUpControl != null)
			{
				flyUpControl.FlyUpEnd();
			}

			break;
		default:
			break;
		}
		
		this.gameObject.SetActive(false);
	}
}
