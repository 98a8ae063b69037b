/*
 * Handles the trigger at a fork between two TurnRelativeLogic branches, found among its children.
 * When the player enters, it turns along the only branch present, or picks one by the player's
 * side of the track. It then updates the section state and disables itself.
 */
using UnityEngine;

[AddComponentMenu("Baba/SectionLogic/TurnForkLogic")]
public class TurnForkLogic : MonoBehaviour
{
	
	TurnRelativeLogic left = null;
	TurnRelativeLogic right = null;

	float m_fLastEnterTime = 0f;
	
	
	
	// Use this for initialization
	void Start()
	{
		TurnRelativeLogic[] turnRelativeLogic = transform.GetComponentsInChildren<TurnRelativeLogic>();
		
		foreach (TurnRelativeLogic item in turnRelativeLogic)
		{
			// A parent named "left" in any case sets left; any other name sets right, and with
			// several children the last one found wins.
			if (item.transform.parent.name.ToLower().Equals("left"))
			{
				left = item;
			}
			else
			{
				right = item;	
			}	
		}
	}
		
	
	void OnTriggerEnter(Collider other)
	{
		float enterTime = Time.time;
		
		// Entries within one second of the last handled one are ignored; the time is recorded only
		// when a turn is handled.
		if (enterTime - m_fLastEnterTime > 1)
		{
			if (!other.gameObject.name.Equals("playerBody"))
			{
				return;
			}
					
			if (left == null)
			{
				right.Turn();
			}
			else if (right == null)
			{
				left.Turn();
			}
			else
			{
				// The player's local x decides: 0 or less turns left, greater turns right.
				if (PlayerControl.Pc.PlayerBody.localPosition.x <= 0)
				{
					left.Turn();
					
				}
				else
				{
					right.Turn();
				}
			}
			
			Vector3 curAngle_vec3 = transform.root.eulerAngles;
			
						
			if (SceneControl.Instance.GetSectionType(transform.root.name) != SectionType.Straight)
				SceneControl.Instance.HidePreSection();
			
			
			SceneControl.Instance.SectionWithSpeedParser(curAngle_vec3);


			this.gameObject.SetActive(false);
			
			m_fLastEnterTime = enterTime;
			
		}
	}
	
}
