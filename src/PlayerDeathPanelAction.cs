/*
 * Click handler chosen by the name of its GameObject: BackPausePanelButton swaps the death panel
 * for the pause panel, and ResurgenceButton sets the run state to Run and reloads MainScene.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Zalrinor/UI/Panel/PlayerDeathPanelAction")]
public class PlayerDeathPanelAction : MonoBehaviour
{
    private static Dictionary<string, int> lm = null;

    void OnClick()
    {
        switch (gameObject.name)
        {
            case "BackPausePanelButton":
                BackPaucePanelButtonAction();
                break;
            case "ResurgenceButton":
                ResurgenceButtonAction();
                break;
            default:
                // Any other object name is only logged.
                Debug.Log(gameObject.name);
                break;
        }
    }

    void ResurgenceButtonAction()
    {
        //设置变量使速度在开场阶段不会瞬间变化
        Game.GetInstance().moveSpeedState.isOver_b = false;
        Game.GetInstance().runState = RunState.Run;
        // Reloads the whole scene rather than resuming in place, so scene objects start again from
        // their initial state.
        Application.LoadLevel("MainScene");
    }

    //返回暂停界面
    void BackPaucePanelButtonAction()
    {
        UIManager.getInstance().activePanel("PlayerDeathPanel", false);
        UIManager.getInstance().activePanel("InThePausePanel", true);
        return;
    }
}
