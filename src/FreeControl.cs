/*
 * Every 2 seconds, after a 1-second delay, checks whether to play the player's free-run animation.
 * That needs the start road finished, no prop active, the player not dead and at least
 * m_fFreeSpace seconds since the last play. Playing resets the timer. If PlayerControl.Pc is null,
 * the repeating call stops.
 */
using UnityEngine;

public class FreeControl : MonoBehaviour
{
    private float m_fBeginTime;

    public float m_fFreeSpace = 3.0f;

	// Use this for initialization
	void Start () 
    {
        SetBeginTime();
        InvokeRepeating("OnPlayFreeRun", 1.0f, 2.0f);
	}

    public void SetBeginTime()
    {
        m_fBeginTime = Time.time;
    }

    public void CloseInvoke()
    {
        CancelInvoke();
    }

    void OnPlayFreeRun()
    {
        if (PlayerControl.Pc == null)
        {
            CloseInvoke();
            return;
        }
        if (!Game.GetInstance().FnishStartRoad)
        {
            return;
        }
        if (Game.GetInstance().propsState == PropsState.None && Game.GetInstance().playerState != PlayerState.Death)
        {
            float fTime = Time.time;
            if (fTime - m_fBeginTime >= m_fFreeSpace)
            {
                PlayerControl.Pc.PlayFreeRunAnim();
                SetBeginTime();
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
