using System;
using System.IO;
using UnityEngine;
using Xunit;

// The track's triggers reach the game when the player's collider (on playerBody, whose parent holds the
// Rigidbody) passes them; the run's animations (standby, then the queued run) keep time.
public class PhysicsTests : IDisposable
{
	readonly string persistent = GameProcess.NewSaveFolder();

	public PhysicsTests()
	{
		GameProcess.Restart(persistent);
	}

	public void Dispose()
	{
		if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
	}

	// The player as the game's player prefab holds it: root > playerRigid (Rigidbody) > playerBody (collider).
	static GameObject Player(Vector3 position)
	{
		GameObject root = new GameObject("player_goose");
		GameObject rigid = new GameObject("playerRigid");
		rigid.transform.parent = root.transform;
		rigid.AddComponent<Rigidbody>().useGravity = false;
		GameObject body = new GameObject("playerBody");
		body.transform.parent = rigid.transform;
		CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0f, 0.9f, 0f);
		capsule.radius = 0.3f;
		capsule.height = 1.8f;
		root.transform.position = position;
		return root;
	}

	[Fact]
	public void RunningThroughAJumpTriggerCountsTheObstacleWhenThePlayerLeavesIt()
	{
		new GameObject("SceneControl").AddComponent<SceneControl>();
		GameObject obstacle = new GameObject("jumpTrigger");
		obstacle.transform.position = new Vector3(0f, 0.5f, 5f);
		BoxCollider box = obstacle.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(3f, 1f, 1f);
		obstacle.AddComponent<OnJumpEvent>();
		GameObject player = Player(Vector3.zero);
		int stored = DataManager.instance.dataAI.jumpObscleNum;
		int daily = DayQuestData.GetInstance().jumpObscleOnce;
		int achieved = AchievementData.GetInstance().jumpObsNum;

		// The game moves the player by writing its root's position each frame.
		while (player.transform.position.z < 5f)
		{
			player.transform.position += new Vector3(0f, 0f, 0.25f);
			EngineLoop.Step();
		}
		Assert.Equal(stored, DataManager.instance.dataAI.jumpObscleNum);

		while (player.transform.position.z < 8f)
		{
			player.transform.position += new Vector3(0f, 0f, 0.25f);
			EngineLoop.Step();
		}
		Assert.Equal(stored + 1, DataManager.instance.dataAI.jumpObscleNum);
		Assert.Equal(daily + 1, DayQuestData.GetInstance().jumpObscleOnce);
		Assert.Equal(achieved + 1, AchievementData.GetInstance().jumpObsNum);
	}
}
