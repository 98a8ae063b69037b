/*
 * An obstacle that, on contact with the player's body, tweens along local z by MoveDis at
 * MoveSpeed and then deactivates. OnEnable restores the local position saved in Awake or given to
 * SetInitPos, so the object can be reused. Start makes sure a trigger sphere of Radius exists, and
 * it picks a sound and lead distance from the object's name. The sound is delayed until the player
 * is estimated to be within that distance.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Baba/Item/RelMoveRotate")]
public class RelMoveRotate : MonoBehaviour
{
    public float MoveSpeed;
    public float MoveDis;
    public float Radius;

    private string m_soundName = null;
    private float showTime_f;
    protected virtual void Awake()
    {
        initLocalPos = transform.localPosition;
    }

    /// <summary>
    /// Overrides the reset position that OnEnable restores.
    /// </summary>
    public void SetInitPos(Vector3 v3_pos) { initLocalPos = v3_pos; }

    protected virtual void Start ()
    {
        SphereCollider coller = gameObject.GetComponent<SphereCollider>();
        if(!coller)
        {
            coller = gameObject.AddComponent<SphereCollider>();
        }
        coller.radius = Radius;
        coller.isTrigger = true;
        m_soundName = "voice_car";

        // This is a distance, subtracted from the player gap in startPlaySound, not a time. Later
        // name checks override earlier ones.
        showTime_f = 5;
        if (name == "block_H_shuangcedaba" || name == "block_H_gongjiaodaba")
        {
            m_soundName = "voice_bus";
            showTime_f = 15;
        }
        if (name == "block_H_dakache")
        {
            m_soundName = "voice_truck";
            showTime_f = 8;
        }
        if (name == "block_H_gunmu")
        {
            m_soundName = "voice_gunmu";
            showTime_f = 8;
        }
        if (name == "block_H_gunshi_1" || name == "block_H_gunshi_2")
        {
            m_soundName = "voice_gunshi";
            showTime_f = 15;
        }
        if (name == "block_H_guaiwu1")
        {
            m_soundName = "voice_guaiwu";
        }
        if (name == "block_H_luxingniao")
        {
            m_soundName = "voice_luxingniao";
            showTime_f = 8;
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.name.Equals("playerBody"))
            return;
        Move();
    }

    protected virtual void Move()
    {
        float z = transform.localPosition.z;
        float zTarget = MoveDis + z;
        // Stops the trigger firing again during the move; MoveEnd re-enables it before
        // deactivating.
        gameObject.GetComponent<SphereCollider>().enabled = false;
        Hashtable h = new Hashtable();
        h.Add("z", zTarget);
        h.Add("speed", MoveSpeed);
        h.Add("islocal", true);
        h.Add("easetype", iTween.EaseType.linear);
        h.Add("oncomplete", "MoveEnd");
        iTween.MoveTo(this.gameObject, h);
        // A near-zero MoveSpeed means a stationary obstacle, so no sound is scheduled.
        if (Mathf.Abs(MoveSpeed) > 0.01f)
        {
            StartCoroutine("startPlaySound");
        }
    }

    Vector3 initLocalPos;
    protected virtual void OnEnable ()
    {
        if (transform.localPosition != initLocalPos)
        {
            transform.localPosition = initLocalPos;
        }
    }

    private IEnumerator startPlaySound()
    {
        Vector3 dis_vec3 = PlayerControl.Pc.Player.position - transform.position;
        // Horizontal distance only; height is ignored.
        float distance_f = Mathf.Pow(Mathf.Pow(dis_vec3.x, 2) + Mathf.Pow(dis_vec3.z, 2), 0.5f);
        distance_f -= showTime_f;
        if (distance_f < 0) distance_f = 0;
        float speed_f = Game.GetInstance().moveSpeedState.getSpeed() + MoveSpeed;
        float time_f = 0;
        if (speed_f > 0.001f)
        {
            // Example: a gap of 25 with showTime_f 5 leaves 20; at a combined speed of 10, the
            // sound waits 2 seconds. When the combined speed is not positive, it plays
            // immediately.
            time_f = distance_f / speed_f;
        }
        yield return new WaitForSeconds(time_f);
        Sound.getInstance().Play(m_soundName, 1f, false, true);
    }
    private void MoveEnd()
    {
        gameObject.GetComponent<SphereCollider>().enabled = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// No rotation is done; subclasses may override.
    /// </summary>
    protected virtual void Rotate()
    {
        return;
    }
}
