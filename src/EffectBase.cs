/*
 * Destroys its own game object 0.2 seconds after m_fUseTime has passed since Start.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    public float m_fUseTime = 1.0f;

    void Start()
    {
        Destroy(gameObject, m_fUseTime + 0.2f);
    }

    void Update()
    {

    }
}
