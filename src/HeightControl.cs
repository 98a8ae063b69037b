/*
 * Moves the player's rigidbody up and down on each UpdateHeight call. A ray cast down onto layer
 * 14 finds the ground, and the player then lands, snaps to the ground, or keeps jumping or falling
 * under Gravity. When the downward ray misses, an upward ray lifts the player back onto ground
 * above them. Jump and setUpSpeed only set UpSpeed; the next UpdateHeight turns it into motion.
 */
using UnityEngine;

/// <summary>
/// 自定义高度控制器，射线检测方式实现物体具有下落行为
/// </summary>
public class HeightControl
{
    /// <summary>
    /// 射线检测信息
    /// </summary>
    private RaycastHit raycastHit;
    private Vector3 raycastDirection = Vector3.down;
    private bool IsRaycastHit;

    private Vector3 playerPosition;
    private float UpSpeed;
    private bool UseGravity = true;
    private bool isOnGround_b;
    /// <summary>
    /// setUpVec3 subtracts this, leaving the player 0.03 lower than the requested offset.
    /// </summary>
    private Vector3 down_vec3 = Vector3.up * 0.03f;
    private Vector3 up_vec3 = Vector3.zero;
    private float playAddHeight_f = 0.4f;
    private int layerNum_n = 14;
    public HeightControl()
    {
        Gravity = -20f;
    }

    public float Gravity
    {
        get;
        set;
    }

    public void UpdateHeight()
    {
        if (!UseGravity || PlayerControl.Pc == null)
        {
            return;
        }

        IsRaycastHit = Physics.Raycast(PlayerControl.Pc.RayLineStart_tran.position, raycastDirection, out raycastHit, 50f, 1 << layerNum_n);
        if (IsRaycastHit)
        {
            adaptPlayerHeight(raycastHit.point);
        }
        else
        {
            dropDownProtect();
        }
    }

    public void Jump(float upSpeed_f)
    {
        if (!isOnGround_b)
        {
            return;
        }
        UpSpeed = upSpeed_f;
    }

    protected void dropDownProtect()
    {
        // Reached when nothing is below within 50 units. A ground hit within 40 units above means
        // the player has sunk through it, so they are placed on it.
        IsRaycastHit = Physics.Raycast(PlayerControl.Pc.RayLineStart_tran.position, Vector3.up, out raycastHit, 40f, 1 << layerNum_n);
        if (IsRaycastHit)
        {
            playerPosition = PlayerControl.Pc.PlayerRigid.position - up_vec3;
            playerPosition.y = raycastHit.point.y;
            PlayerControl.Pc.PlayerRigid.position = playerPosition + up_vec3;
        }
    }

    protected void adaptPlayerHeight(Vector3 hitPos_vec3)
    {
        // Heights are compared at the feet: up_vec3 is removed here and added back when the
        // position is written.
        playerPosition = PlayerControl.Pc.PlayerRigid.position - up_vec3;
        // Three bands above the hit. Over 0.4 the player is airborne. From 0.03 to 0.4 a grounded
        // player is snapped down onto slopes or steps. At 0.03 or less the player lands, unless
        // UpSpeed exceeds 0.2, which starts a jump from the ground.
        if (playerPosition.y > hitPos_vec3.y + playAddHeight_f)
        {
            isOnGround_b = false;
            playerPosition.y += getYOffset(ref UpSpeed);
        }
        else if (playerPosition.y > hitPos_vec3.y + 0.03f) 
        {
            if (isOnGround_b)
            {
                if (UpSpeed > 0.2f)
                {
                    isOnGround_b = false;
                    playerPosition.y = hitPos_vec3.y;
                    playerPosition.y += getYOffset(ref UpSpeed);
                }
                else
                { 
                    UpSpeed = 0;
                    playerPosition.y = hitPos_vec3.y;
                }
            }
            else
            {
                playerPosition.y += getYOffset(ref UpSpeed);
            }
        }
        else
        {
            if (UpSpeed > 0.2f)
            {
                isOnGround_b = false;
                playerPosition.y = hitPos_vec3.y;
                playerPosition.y += getYOffset(ref UpSpeed);
            }
            else
            {
                UpSpeed = 0;
                isOnGround_b = true;
                playerPosition.y = hitPos_vec3.y;
            }
        }
        // Stops a large downward step from passing below the ground point.
        if (playerPosition.y + 0.01f < hitPos_vec3.y)
        {
            playerPosition.y = hitPos_vec3.y;
        }
        PlayerControl.Pc.PlayerRigid.position = playerPosition + up_vec3;
    }

    private float getYOffset(ref float speed_f)
    {
        // Constant-acceleration step: speed 5, dt 0.02 and Gravity -20 give 0.1 - 0.004 = 0.096
        // up, and the speed drops to 4.6.
        float returnValue = speed_f * Time.deltaTime + 0.5f * Gravity * Time.deltaTime * Time.deltaTime;
        speed_f = speed_f + Gravity * Time.deltaTime;
        return returnValue;
    }

    public void setIsUseUseGravity(bool b, bool isResSpeed_b = true)
    {
        UseGravity = b;
        if (isResSpeed_b == false)
        {
            return;
        }
        setUpSpeed(0);
    }

    public void setUpSpeed(float speed_f)
    {
        UpSpeed = speed_f;
    }

    public void setUpVec3(float up_f)
    {
        up_vec3 = Vector3.up * up_f - down_vec3;
    }
}
