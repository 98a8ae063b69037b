/*
 * Trigger that ends the slide game when the player body enters, provided the player rigid has a
 * SlideGameControl; that component ignores repeated calls.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/Player/SlideGameEnd")]
public class SlideGameEnd : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            SlideGameControl slideControl_script = null;
            slideControl_script = PlayerControl.Pc.PlayerRigid.GetComponent<SlideGameControl>();

            if (null != slideControl_script)
            {
                slideControl_script.SlideGameEnd();
            }
        }
    }
}
