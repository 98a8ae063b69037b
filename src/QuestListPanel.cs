/*
 * On Start, wires BackButton to CharacterListPanel's back handler and shows the current diamond
 * and star totals.
 */
using UnityEngine;

public class QuestListPanel : PanelBase
{
    // Use this for initialization
    void Start()
    {
        UIButton questButton = this.transform.Find("BackButton").GetComponent<UIButton>();
        EventDelegate.Add(questButton.onClick, CharacterListPanel.instance.BackBtnEvent);

        updateUIMoney();
    }

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
    }

    #region public method

    private void updateUIMoney()
    {
        // GameObject.Find searches the whole scene for an active object with this name.
        UILabel moneyDiamond = GameObject.Find("MoneyDiamond").GetComponent<UILabel>();
        UILabel moneyStar = GameObject.Find("MoneyStar").GetComponent<UILabel>();


        // The n0 format adds group separators and no decimals for the current culture; for
        // example, 12345 shows as 12,345 in en-US.
        moneyDiamond.text = DataManager.instance.getDataMoney(DataManager.MoneyType.diamond).ToString("n0");
        moneyStar.text = DataManager.instance.getDataMoney(DataManager.MoneyType.star).ToString("n0");
    }


    #endregion
}
