using UnityEngine;

/// <summary>
/// 标记从对象池分配的对象，prefab 是它在池中的键
/// </summary>
public class ObjPoolItemAllocate : MonoBehaviour
{
    public string prefab;
}
