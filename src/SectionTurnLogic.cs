/*
 * Trigger on a turn section: when the player body enters, it hides the previous section and
 * disables itself.
 */
using UnityEngine;

public class SectionTurnLogic : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            Vector3 euler_vec3 = transform.root.eulerAngles;

            SceneControl.Instance.HidePreSection();

            gameObject.SetActive(false);
        }
    }
}
