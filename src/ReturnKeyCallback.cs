/*
 * On Android, Escape pauses the game while it is running, or opens the exit panel otherwise. It
 * does nothing while any of the blocking panels in IsCanOpen is open. A static instance is set in
 * Awake so that setIsRunning can update the flag from anywhere.
 */
using UnityEngine;
using Kit;

public class ReturnKeyCallback : MonoBehaviour
{
    #region Private
    /// <summary>
    /// is the game running
    /// </summary>
    public bool isRunning_b { get; set; }

    /// <summary>
    /// The most recent Awake wins. setIsRunning does nothing until some instance exists.
    /// </summary>
    private static ReturnKeyCallback instance = null;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        bool EscDown = false;
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            EscDown = true;
        }

        if (EscDown)
        {
            if (!IsCanOpen())
                return;

            if (isRunning_b)
            {
                if (PlayerControl.Pc)
                {
                    PlayerControl.Pc.PauseEvent();
                }
            }
            else
            {
                UIManager.getInstance().activePanel("ExitGamePanel", true, false, false, false);
            }
        }
    }
    #endregion Private
    //-------------------------------------------------
    #region Public
    public static void setIsRunning(bool state_b)
    {
        if (instance)
        {
            instance.isRunning_b = state_b;
        }
    }
    public static bool IsCanOpen()
    {
        // Results, death, timer, loading and level-up screens block the Escape action.
        if (UIManager.getInstance().isPanelActive("ClearPagePanel")|| UIManager.getInstance().isPanelActive("PlayerDeathPanel")||UIManager.getInstance().isPanelActive("TimerPanel") || UIManager.getInstance().isPanelActive("LoadingPanel") || UIManager.getInstance().isPanelActive("LevelUpPanel"))
        {
            return false;
        }
        return true;
    }
    #endregion Public
}
