/*
 * Trigger at the start of a section. Entering marks the section as current unless a boss exists.
 * Leaving hides the previous section, disables the trigger, and then either starts a pending boss
 * fight or creates a gift.
 */
using UnityEngine;



public class SectionBeginLogic : MonoBehaviour
{
    public bool m_bWillBoss = false;
    private float m_fLastExitTime = 0f;

	void OnTriggerEnter(Collider other)
	{
        if (!other.gameObject.name.Equals("playerBody") || BossControl.BC != null)
        {
            return;
        }

        SceneControl.Instance.SetCurrentSection(transform.root.position);
	}

    void OnTriggerExit(Collider other)
    {
        float nowTime = Time.time;
        // An exit less than 1.2 seconds after the last one is ignored; because the stored time
        // starts at 0, an exit at Time.time 0.5 is ignored too.
        if (other.gameObject.name.Equals("playerBody") && nowTime - m_fLastExitTime >= 1.2f)
        {
            m_fLastExitTime = nowTime;
            SceneControl.Instance.HidePreSection();
            gameObject.SetActive(false);
            if (PlayerControl.Pc && m_bWillBoss)
            {
                m_bWillBoss = false;
                PlayerControl.Pc.OnBeginBossFright();
            }
            else if (SceneControl.Instance.m_missionControl == null)
            {
                SceneControl.Instance.OnCreateGift();
            }
        }
    }
}
