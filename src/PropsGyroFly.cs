/*
 * Pickup that starts the fly prop on the player body's touch, then hides itself; Awake adds its
 * name label.
 */
using UnityEngine;

[AddComponentMenu("Baba/Item/Props/PropsGyroFly")]
public class PropsGyroFly : PropsBase {
    void Awake() {
        addPropName("小志");
	}

    //有大米检测的部分
    protected override void OnTriggerEnter(Collider other) {
        if (Game.GetInstance().playerState == PlayerState.Death) {
            return;
        }
        float fNowTime = Time.time;
        if (other.gameObject.name.Equals("playerBody")) {
            // A touch within 3 s of the last activation is ignored.
            if (fNowTime - m_fFriteTouchTime > 3f) {
                PropControler.GetInstance().OnBeginPropByType(PropsState.Fly);
                gameObject.SetActive(false);
                m_fFriteTouchTime = fNowTime;
            }
        }
    }
}
