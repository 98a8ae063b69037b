/*
 * Ends the intro video after m_fVedioLength seconds of play time or at the first touch, then opens
 * the character list panel.
 */
using UnityEngine;

/// <summary>
/// 首次启动的片头视频，挂在Main Camera上，默认关闭。SceneControl在首次启动时打开它；
/// 视频放完（或点击屏幕跳过）后打开大厅。
/// </summary>
public class vedioControl : MonoBehaviour
{
    public float m_fVedioLength = 10f;              // 视频长度（秒）

    private float m_fPlayTime = 0f;

    void Update()
    {
        m_fPlayTime += Time.deltaTime;
        if (m_fPlayTime >= m_fVedioLength || Input.touchCount > 0)
        {
            OnVedioEnd();
        }
    }

    private void OnVedioEnd()
    {
        // Stops Update, so the panel opens only once.
        enabled = false;
        SceneControl.Instance.OnOpenCharacterListPanel();
    }
}
