/*
 * When the player's body leaves the trigger, the start road is marked done and the first speed
 * lock is released. Background music fades down and the run music starts. The parent segment is
 * hidden and the camera anchor reset. The prop panel and fly button appear only outside mission
 * mode.
 */
using UnityEngine;

public class ReadyRoad : ItemBase
{
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            Game.GetInstance().FnishStartRoad = true;
            Game.GetInstance().moveSpeedState.isFirstLock_b = false;
            Music.GetInstance().ChangeVolume(Music.MusicType.Back, 0.4f, 2.0f, 0f);
            Music.GetInstance().Play(Music.MusicType.Run, false, 1.0f, false);
            // Hiding the parent removes this trigger as well, so the exit fires once per
            // activation.
            gameObject.transform.parent.gameObject.SetActive(false);
            MainCameControl.Mc.ResetCamAnchor(0, 0, 0.5f);
            if (SceneControl.Instance.m_missionControl == null)
            {
                UIManager.getInstance().activePanel("PropPanel", true, false, false, false);
                MainScenePanel.Msp.OnShowFlyBtn();
            }
        }
    }
}
