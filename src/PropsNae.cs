/*
 * Handles a collectible hit by the player's body, or by a bullet when it sits on a road obstacle.
 * It disables its collider, awards through NaeCasualEvent and spawns a burst effect between player
 * and item. Then it reparents itself under the camera and tweens away on a side chosen from the
 * player's position. When the tween ends it restores its parent, position, animation and collider
 * and deactivates itself so it can be reused. Mission progress is reported from the count change,
 * and the Animator is toggled with visibility.
 */
using UnityEngine;

/// <summary>
/// 碰到道具后收集奶瓶时的卡片翻转
/// </summary>
[AddComponentMenu("Baba/Item/PropsNae")]
public class PropsNae : AnimManagerBase
{
    public const float naeR_f = 0.3f;
    Transform parent;
    Vector3 initLocalPos;
    /// <summary>
    /// Set only when the root carries an OreientationObstacle; only then do bullets count as hits.
    /// </summary>
    bool m_bIsInRoad;

    void Awake()
    {
        OreientationObstacle obstacle = gameObject.transform.root.GetComponent<OreientationObstacle>();
        if (obstacle != null)
        {
            m_bIsInRoad = true;
        }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        bool isEnter_b = false;
        if (other.gameObject.name.Equals("playerBody"))
        {
            isEnter_b = true;
        }
        else if (other.gameObject.name.Equals("gunBullet") && m_bIsInRoad)
        {
            isEnter_b = true;
            if (PlayerControl.Pc.m_bulletControl)
            {
                PlayerControl.Pc.m_bulletControl.OnChangeEffectLenght(transform.position);
            }
        }
        if (!isEnter_b)
        {
            return;
        }
        #region inCollider-execute

        // Saved so that DeathCameraAnchorEnd can put the item back exactly where it was.
        initLocalPos = transform.localPosition;
        parent = transform.parent;
        // Disabled so the item cannot trigger again mid-tween; DeathCameraAnchorEnd re-enables it.
        GetComponent<BoxCollider>().enabled = false;

        // Taken before the event, so the difference computed later measures exactly what
        // NaeCasualEvent added.
        int originNae = Game.GetInstance().CasualNaeDb;

        PlayerControl.Pc.NaeCasualEvent(1);

        Vector3 playerPos = PlayerControl.Pc.PlayerBody.position;
        Vector3 naePos = transform.position;
        // The effect appears at the midpoint between player and item, raised by 0.2.
        Vector3 effctPos = (playerPos + naePos) * 0.5f;
        effctPos.y += 0.2f;
        GameObject effect = SceneControl.Instance.LoadParticeResEffect("prefab", "Effects-bao", "_bigger");

        Transform ct = effect.transform;
        ct.parent = transform;
        ct.position = effctPos;
        ParticleSystem ps = effect.GetComponent<ParticleSystem>();
        if (ps)
        {
            ps.startSize = 20.0f;
        }

        //物品击飞
        float randForceOffset = 1.4f * UnityEngine.Random.Range(80, 100) / 100;
        // The integer Random.Range returns 80 to 99, so the offset falls between 1.12 and 1.386.
        // An item on the lower side of the player on the lateral axis flips it and halves it; for
        // example, 1.26 becomes -0.63.
        switch (Game.GetInstance().moveAxis)
        {
            case MoveAxis.Forword:
            case MoveAxis.Back:
                float playerX = PlayerControl.Pc.Player.position.x;
                if (transform.position.x < playerX)
                {
                    randForceOffset *= -0.5f;
                }
                break;
            case MoveAxis.Left:
            case MoveAxis.Right:
                float playerZ = PlayerControl.Pc.Player.position.z;
                if (transform.position.z < playerZ)
                {
                    randForceOffset *= -0.5f;
                }
                break;
        }
        DeathCameraAnchor(randForceOffset);

        Sound.getInstance().Play("voice_hit", 1f, false, true);
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.HitNaer, 1);
            int addNaeCount = Game.GetInstance().CasualNaeDb - originNae;
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetMultiple, addNaeCount);
        }

        #endregion
    }

    protected virtual void DeathCameraAnchor (float offset_f)
    {
        // Parenting under the camera makes the local-space tweens move the item relative to the
        // view.
        transform.parent = MainCameControl.Mc.Tranself;
        Vector3 startPos = MainCameControl.Mc.DeathAnchorStart;
        startPos.x = offset_f;
        Vector3 endPos = MainCameControl.Mc.DeathAnchorEnd;
        endPos.x = startPos.x;
        iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "islocal", true, "time", 0.5f));
        // The second tween waits out the first tween's 0.5 seconds, then eases to the end anchor
        // and calls DeathCameraAnchorEnd.
        iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "delay", 0.5f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "DeathCameraAnchorEnd"));
        base.animation.Stop();
    }

    protected virtual void DeathCameraAnchorEnd()
    {
        transform.parent = parent;
        transform.localPosition = initLocalPos;
        animation.Play();
        GetComponent<BoxCollider>().enabled = true;
        // The item is left inactive, so it needs reactivating before it can be collected again.
        gameObject.SetActive(false);
    }

    void OnBecameInvisible()
    {
        // Turns off animation while the item is offscreen.
        gameObject.GetComponent<Animator>().enabled = false;
    }

    void OnBecameVisible()
    {
        gameObject.GetComponent<Animator>().enabled = true;
    }
}
