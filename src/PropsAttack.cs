/*
 * Pickup that starts the attack prop on the player body's touch, then hides itself; Awake adds its
 * label.
 */
using UnityEngine;



[AddComponentMenu("Baba/Item/Props/PropsAttack")]
public class PropsAttack : PropsBase {

    void Awake() {
        addPropName("老郭");
    }

    //有大米检测的部分
    protected override void OnTriggerEnter(Collider other) {
        if (Game.GetInstance().playerState == PlayerState.Death) {
            return;
        }
        float fNowTime_F = Time.time;
        if (other.gameObject.name.Equals("playerBody")) {
            // A touch within 3 s of the last activation is ignored.
            if (fNowTime_F - m_fFriteTouchTime > 3f) {
                PropControler.GetInstance().OnBeginPropByType(PropsState.Attack);
                m_fFriteTouchTime = fNowTime_F;
                gameObject.SetActive(false);
            }
        }
    }
}
