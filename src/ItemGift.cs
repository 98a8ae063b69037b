/*
 * When the player's body touches the gift, it is counted and then flown from its world position
 * along a curved path onto a UI star icon. At the end of the path, TrackEnd hides it and adds a
 * gift icon.
 */
using UnityEngine;

public class ItemGift : MonoBehaviour
{
    private float m_fLastTime = 0.0f;
    void OnTriggerEnter(Collider other)
    {
        if ("playerBody" == other.gameObject.name)
        {
            float time = Time.time;
            // Counting is limited to once per three seconds, but the flight animation runs on
            // every touch.
            if (time - m_fLastTime > 3.0f)
            {
                m_fLastTime = time;
                GameGiftControl.GetInstance().AddGameGift();
            }
            StarMoveTrack();
        }
    }

    void StarMoveTrack()
    {
        if (!MainScenePanel.Msp)
        {
            return;
        }
        Vector3 posStart = MainCameControl.Mc.camera.WorldToScreenPoint(transform.position);
        posStart = MainScenePanel.Msp.NguiCamera.ScreenToWorldPoint(posStart);
        posStart.z = 0;
        transform.localScale = transform.localScale * 0.5f;

        Vector3[] positions = new Vector3[3];
        positions[0] = posStart;

        positions[2] = MainScenePanel.Msp.StarPos;

        positions[1] = (positions[0] + positions[2]) / 2;
        // Flipping y and widening x bends the path: start (0.2, 0.4) and star (0.8, 0.6) give the
        // midpoint (0.75, -0.5).
        positions[1].y -= 2 * positions[1].y;
        positions[1].x *= 1.5f;
    
        transform.position = positions[0];
        gameObject.layer = MainScenePanel.Msp.UILayer;

        iTween.ScaleTo(gameObject, transform.localScale * 1f, 0.4f);
        iTween.MoveTo(gameObject, iTween.Hash("path", positions, "time", 0.5f, "easetype", iTween.EaseType.linear,
            "oncomplete", "TrackEnd"));
    }

    public void TrackEnd()
    {
        GameGiftControl.GetInstance().OnHideGiftGameObject();
        if (MainScenePanel.Msp != null)
        {
            MainScenePanel.Msp.OnAddGiftIcon();
        }
    }
}
