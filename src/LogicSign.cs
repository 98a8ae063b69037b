/*
 * Holds three string settings set in the inspector; it has no behaviour.
 */
using UnityEngine;

[AddComponentMenu("Baba/Sign/LogicSign")]
public class LogicSign : MonoBehaviour {

    public string TurnLogicSign;
    public string MoveSpeed;
    public string CanMoveDis;
}
