/*
 * Records the object's scale in Start and restores it half a second after OnBecomeNormalScale is
 * called; each call schedules its own restore.
 */
using UnityEngine;

public class SpringItem : MonoBehaviour {

    private float m_fLastTime = 0.0f;
    /// <summary>
    ///缩放后初始缩放值
    /// </summary>
    private Vector3 m_v3InitScale = Vector3.one;

    void Start()
    {
        m_v3InitScale = transform.localScale;
    }
    
    protected void OnTriggerEnter (Collider other)
    {
    }


    public void OnBecomeNormalScale()
    {
        Invoke("OnInitScale", 0.5f);
    }

    void OnInitScale()
    {
        transform.localScale = m_v3InitScale;
    }
}
