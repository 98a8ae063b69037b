/*
 * Trigger near the end of a slide that stops path walking, plays a jump animation, and tweens the
 * player along path_trans at speed 30 before ending the slide game.
 */
using UnityEngine;

public class SlideEndBan : MonoBehaviour
{
    public Transform[] path_trans;
    private SlideGameControl slide_script = null;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("playerBody"))
        {
            PlayerControl.Pc.ClearAllItweens(PlayerControl.Pc.PlayerRigid.gameObject);

            // Expects a SlideGameControl on the player rigid; jumpEnd reuses this reference.
            slide_script = PlayerControl.Pc.PlayerRigid.GetComponent<SlideGameControl>();
            slide_script.SetIsMoving(false);

            PlayerAnimManager.Am.StopAndCrossFade(AnimManagerBase.EnAnimState.Jump_2);

            iTween.MoveTo(
                PlayerControl.Pc.PlayerRigid.gameObject,
                iTween.Hash(
                    "path", path_trans,
                    "speed", 30f,
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", "jumpEnd",
                    "oncompletetarget", gameObject
                )
            );
        }
    }

    /// <summary>
    /// Called by iTween through oncomplete on this object.
    /// </summary>
    void jumpEnd()
    {
        slide_script.SlideGameEnd();
    }
}
