/*
 * Starts the SurperMan prop when the player's body touches this item while the player is not dead,
 * then hides the item. A 3-second cooldown from m_fFriteTouchTime blocks repeat starts.
 */
using UnityEngine;

/// <summary>
/// 王导
/// </summary>
[AddComponentMenu("Baba/Item/Props/PropsSuperMan")]
public class PropsSuperMan : PropsBase
{
    #region Unity API
    void Awake()
    {
        addPropName("王导");
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (Game.GetInstance().playerState == PlayerState.Death)
        {
            return;
        }
        float now = Time.time;
        if (other.gameObject.name.Equals("playerBody") && now - m_fFriteTouchTime > 3f)
        {
            // The true argument and the cooldown match PropsResist; only the prop type differs.
            PropControler.GetInstance().OnBeginPropByType(PropsState.SurperMan, true);
            gameObject.SetActive(false);
            m_fFriteTouchTime = now;
        }
    }
    #endregion Unity API
}
