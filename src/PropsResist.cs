/*
 * Grants the Resist prop when the player's body touches this item while the player is not dead,
 * then hides the item. Touches within 3 seconds of the last accepted one are ignored.
 */
using UnityEngine;

/// <summary>
/// 被保护
/// </summary>
[AddComponentMenu("Baba/Item/Props/PropsResist")]
public class PropsResist : PropsBase
{
    #region Unity API
    void Awake()
    {
        addPropName("叫兽");
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (Game.GetInstance().playerState == PlayerState.Death)
        {
            return;
        }
        float now = Time.time;
        // Cooldown example: after an accepted touch at 10 s, a touch at 12 s is ignored and one at
        // 13.5 s is accepted.
        if (other.gameObject.name.Equals("playerBody") && now - m_fFriteTouchTime > 3f)
        {
            PropControler.GetInstance().OnBeginPropByType(PropsState.Resist, true);
            gameObject.SetActive(false);
            m_fFriteTouchTime = now;
        }
    }
    #endregion Unity API
}
