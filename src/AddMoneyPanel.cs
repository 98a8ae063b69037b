/*
 * On start, registers this object as part of the MoneyPanel UI entry and passes its back button to
 * any guide controller.
 */
using UnityEngine;

/// <summary>
/// 作用：挂在MoneyPanel父对象上，将自身注册为UIManager中key为MoneyPanel的面板组成部分
/// </summary>

public class AddMoneyPanel : MonoBehaviour
{
	void Start () 
	{
		UIManager.getInstance().AddPanelPiece("MoneyPanel", this.name);
		if (UIGuideControl.GetInstance() != null)
            UIGuideControl.GetInstance().OnSetBackBtnGuide(transform.Find("MoneyPanel/Btn_Back"));
	}
}
