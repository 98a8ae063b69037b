/*
 * Moves an object forward at a speed the W and S keys change and keeps its child "Grid" on the
 * ground by casting a ray down from "Grid/startPoint" every frame. Start must run first to find
 * both transforms. Jump and adaptPlayerHeight share UpSpeed and isOnGround_b.
 */
using UnityEngine;

public class RayLineCast : MonoBehaviour {

	public float speed ;
	
	private Transform tranself ;
	private Transform rayTransform;
	Vector3 raycastDirection = Vector3.down;
	RaycastHit raycastHit;
	bool IsRaycastHit;
	Transform raycastOrein;
	Vector3 playerPosition;//实时更新主角位置
	
	public float UpSpeed = 5f;
	public float Gravity;
	public bool UseGravity = true;	 
	bool isOnGround_b;
    float playHeight_f = 1f;
    float playAddHeight_f = 0.4f;

	// Use this for initialization
	void Start () {
		tranself = transform ;
		
		rayTransform = tranself.FindChild("Grid");
 
		// Layer 2 is Unity's Ignore Raycast layer, keeping the root's own collider out of the
		// default downward ray.
		gameObject.layer = 2;
		raycastOrein = transform.FindChild("Grid/startPoint");
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.W))
		{
			speed += 5 ;
			
		}
		else if(Input.GetKeyDown(KeyCode.S))
		{
			speed -= 5 ;
		}
		else if (Input.GetKeyDown (KeyCode.Escape))
		{
			transform.position = Vector3.zero ; 
		}
		
		Move();
		Jump();
		PlayerRaycast();
	}
	
	/// <summary>
	/// Players the raycast.
	/// </summary>
	private void PlayerRaycast ()
	{
		//碰撞检测
		IsRaycastHit = Physics.Raycast (raycastOrein.position, raycastDirection, out raycastHit, 50);
		if (IsRaycastHit)
		{            
			adaptPlayerHeight(raycastHit.point);
		}
		else
		{
            dropDownProtect ();
		}
	}
	
	void Move ()
	{
		tranself.Translate (Vector3.forward * Time.deltaTime * speed);
	}
	
	void Jump ()
	{
		if (Input.GetKeyDown(KeyCode.Space) && isOnGround_b) {
			UpSpeed = 10f;
		}
		
	}
	
	protected void dropDownProtect ()
	{
	}
 
	protected void adaptPlayerHeight (Vector3 hitPos_vec3)
	{  
		playerPosition = rayTransform.position;
		
		// More than 0.4 above the hit counts as airborne; leaving the ground zeroes UpSpeed so the
		// fall starts from rest.
		if (playerPosition.y > hitPos_vec3.y + playAddHeight_f) {
			if (isOnGround_b) {
				UpSpeed = 0f;
			}
			isOnGround_b = false;
			playerPosition.y += getYOffset (ref UpSpeed);
		} else if (playerPosition.y > hitPos_vec3.y + 0.03f) {
			if (isOnGround_b) {
				if (UpSpeed > 0.2f) {
					isOnGround_b = false;
					playerPosition.y = hitPos_vec3.y;
					playerPosition.y += getYOffset (ref UpSpeed);
				} else {
					UpSpeed = 0f;
					playerPosition.y = hitPos_vec3.y;
				}
			} else {
				playerPosition.y += getYOffset (ref UpSpeed);
			}
		} else {
			//不具备落地反弹功能,Y轴位置变成射线拾取点的位置
			if (UpSpeed > 0.2f) {
				isOnGround_b = false;
				playerPosition.y = hitPos_vec3.y;
				playerPosition.y += getYOffset (ref UpSpeed);
			} else {
				UpSpeed = 0f;
				isOnGround_b = true;
				playerPosition.y = hitPos_vec3.y;
			}
		}
 
		rayTransform.position = playerPosition;
	}
	
	/* - 这个是牛顿的公式, 就是加速度决定运动
	*=======================
	* |  Y轴偏移量|
	* |s = v0 * t + (1/2) * a * t * t|
	* |a-加速度|
	* |speed_f当前受力的速度大小|
	* |getFloat_f偏移量|
	*=======================
	*/
	private float getYOffset (ref float speed_f)
	{
		// Gravity must be negative to pull down. Example: speed 10, Gravity -20, deltaTime 0.02
		// gives 0.2 - 0.004 = 0.196, and speed becomes 9.6.
		float getFloat_f = speed_f * Time.deltaTime + 0.5f * Gravity * Time.deltaTime * Time.deltaTime;
		speed_f += Gravity * Time.deltaTime;
		return getFloat_f;
	}
	
	void OnGUI ()
	{
		GUILayout.Label ("速度：" + speed + "M/s" + "   " + "主角位置：" + playerPosition + "    " + "主角Y轴位置：" + playerPosition.y);
	}
}
