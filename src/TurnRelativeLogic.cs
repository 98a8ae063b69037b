/*
 * Turns the player along one branch's sorted path points, either on its own trigger or when
 * TurnForkLogic calls Turn. The heading comes from the last two points and is passed to
 * Game.CaculateAxis before PlayerControl and SceneControl are updated.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Baba/SectionLogic/TurnRelativeLogic")]
public class TurnRelativeLogic : MonoBehaviour
{
	public bool isOneWay = false;
	public bool isReverse = false;
	
	private Transform[] transArray = null;
	
	List<Transform> translist = new List<Transform>();
	
	// Use this for initialization
	void Start()
	{
		Sort.TransSortPath("p", translist, ref transArray, isReverse, this.transform, false);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Equals("playerBody"))
		{
			Turn();
		}
	}
	
	public void Turn()
	{
		if (isOneWay)
		{
			// Only sets the flag to true; nothing here clears it.
			PlayerControl.Pc.isOneWay = true;			
		}
				
		// Needs at least two path points.
		Vector3 startPoint = transArray[transArray.Length - 2].position;
		Vector3 EndPoint = transArray[transArray.Length - 1].position;

		
		Game.GetInstance().CaculateAxis(EndPoint, startPoint);
		
		PlayerControl.Pc.GameTurnEvent(transArray);
		
		SceneControl.Instance.SetCurrentSection(transform.root.position);
	}
	
}
