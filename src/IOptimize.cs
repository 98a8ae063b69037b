/*
 * Interface for activatable objects with orientation setup and star doubling.
 */
using UnityEngine;


/// <summary>
/// 视锥体剔除
/// </summary>
public interface IOptimize
{
	void InitOrientations();
	void SetActive( bool active );
	bool GetActive();
	void SetAllStarDouble();
}
