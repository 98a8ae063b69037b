/*
 * Trigger on a straight section: at most once per 1.2 seconds, it passes the section root's
 * rotation to the scene controller and then disables itself.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/SectionLogic/SectionStraigtLogic")]
public class SectionStraigtLogic : MonoBehaviour
{
    /// <summary>
    /// Starting at -10 lets the first entry always pass the 1.2-second check.
    /// </summary>
    private float beforeTime_f = -10;

    void OnTriggerEnter(Collider other)
    {
        float nowTime_f = Time.time;
        if (other.gameObject.name.Equals("playerBody") && nowTime_f - beforeTime_f > 1.2f)
        {
            Vector3 euler_vec3 = transform.root.eulerAngles;
            if (SceneControl.Instance.GetSectionType(transform.root.name) != SectionType.Straight)
            {
                SceneControl.Instance.HidePreSection();
            }

            SceneControl.Instance.SectionWithSpeedParser(euler_vec3);

            beforeTime_f = nowTime_f;

            gameObject.SetActive(false);
        }
    }
}
