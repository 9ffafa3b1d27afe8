using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests of the battle level. Each test loads the scene through command lines passed to
/// GameTest.Run, then checks labels, transforms, camera states and component fields against fixed
/// expected values. Every test starts from its own empty prefs file and random seed 1, which
/// GameTest sets up.
/// </summary>
public class BattleTests : GameTest
{
	[Fact]
	public void LevelStartsWithTerrainRocksTimerAndMinimap()
	{
		Run("load Level", "wait 0.1");
		Assert.True(GameManager.instance);
		Assert.Contains(Get<Renderer>("terrain").material, Get<GameLevel>("GameLevel").materialList);
		var rocks = Host.Find("rockParent").GetComponentsInChildren<BoxCollider>();
		// The rock count must lie between 5 and 49, and every rock must lie in the bounded x and z
		// region checked next.
		Assert.InRange(rocks.Length, 5, 49);
		Assert.All(rocks, r => Assert.True(r.transform.position.x >= 100 && r.transform.position.z <= 999));
		// A fresh round shows the full three minutes and no kills.
		Assert.Equal(new[] { "03:00", "0" }, new[] { Text("timeLabel"), Text("killedCountLabel") });
		Assert.True(UIMiniMap.instance.rotateWithPlayer);
	}

	[Fact]
	public void SticksAndKeysDriveAndTurnTheTank()
	{
		Run("load Level", "wait 0.1");
		Vector3 start = Tank.position;
		Run("stick MoveJoyStick 0.5 1", "wait 1", "stick MoveJoyStick 0 0");
		// Precision 0 rounds both values to whole degrees, so a yaw between about 34.5 and 35.5
		// passes. Holding the stick at x 0.5 for one second is expected to give 35 degrees.
		Assert.Equal(35f, Tank.rotation.eulerAngles.y, 0);
		Assert.InRange(Vector3.Distance(start, Tank.position), 33f, 35f);
		Run("key A down", "wait 0.5", "key A up", "wait 0.1");
		// Holding A for 0.5 seconds takes the yaw from 35 back to 15, a turn of 20 degrees the
		// other way.
		Assert.Equal(15f, Tank.rotation.eulerAngles.y, 0);
	}

	[Fact]
	public void SpeedDecaysAndThePedalsKeepToTheirCaps()
	{
		Run("load Level", "wait 0.1", "stick MoveJoyStick 0 1", "wait 0.02", "stick MoveJoyStick 0 0");
		// One 0.02 step at full forward stick is expected to reach 34.4, checked to three
		// decimals. It must then fall to exactly 0 within 1.2 seconds.
		Assert.Equal(34.4f, Tank.GetComponent<Tank>().moveSpeed, 3);
		Run("wait 1.2");
		Assert.Equal(0f, Tank.GetComponent<Tank>().moveSpeed);
		// The keyboard half runs with the static GameManager.isJoyStick cleared.
		GameManager.isJoyStick = false;
		Run("key W down", "wait 3");
		// W held for 3 seconds is expected to settle at the forward cap of 25. One 0.02 brake
		// press then drops it to 21, and S held for 6 seconds reaches the reverse cap of -15.
		Assert.Equal(25f, Tank.GetComponent<Tank>().moveSpeed, 0);
		Run("click GUIManager BrakeOnPress", "wait 0.02", "click GUIManager BrakeOnRelease");
		Assert.Equal(21f, Tank.GetComponent<Tank>().moveSpeed, 0);
		Run("key W up", "key S down", "wait 6");
		Assert.Equal(-15f, Tank.GetComponent<Tank>().moveSpeed, 0);
	}

	[Fact]
	public void AimingTurnsTheTurretAndTheShotCameraFollowsTheShell()
	{
		Run("load Level", "wait 0.1", "stick AimJoyStick 1 0", "wait 0.02", "stick AimJoyStick 0 0");
		// One 0.02 step of full sideways aim turns the turret by 20/15, about 1.333 degrees,
		// checked to three decimals.
		Assert.Equal(20f / 15f, Host.Find("turret").transform.localRotation.eulerAngles.y, 3);
		Run("click GUIManager AcceleratorOnPress1", "wait 0.1", "click GUIManager AcceleratorOnRelease1");
		Assert.Equal(2f, Host.Find("barrel").transform.localRotation.eulerAngles.x, 3);
		Run("click GUIManager CemraFollowButton", "click GUIManager CameraViewChange", "click GUIManager CameraViewChange");
		Assert.Equal("Left", Text("shotCameratxt"));
		Run("click GUIManager ShotButton", "wait 0.1");
		Vector3 shell = Host.Find("PlayerBullet").transform.position, camera = Host.Find("scopeCamera").transform.position;
		// Exact float equality: the scope camera shares the shell's x and sits 70 units lower in
		// z.
		Assert.Equal(new[] { shell.x, shell.z - 70 }, new[] { camera.x, camera.z });
		Assert.False(Host.Find("guiCamera").activeSelf);
		// The GUI camera is hidden while the shell camera follows. After 6.5 more seconds it must
		// be back, and the scope camera must be at its rest transform.
		Run("wait 6.5");
		Assert.True(Host.Find("guiCamera").activeSelf);
		Assert.Equal(Host.Find("scopeCameraTransform").transform.position, Host.Find("scopeCamera").transform.position);
	}

	[Fact]
	public void CameraViewCyclesAboveFrontScope()
	{
		Run("load Level", "wait 0.1");
		string[] views = { "AboveCamera", "FrontCamera", "scopeCamera" };
		// From the start state, three clicks must visit states 2, 1 and then 0 in that order, so
		// the view steps down and wraps to AboveCamera.
		foreach (var (state, view) in new[] { (2, "FrontCamera"), (1, "scopeCamera"), (0, "AboveCamera") })
		{
			Run("click GUIManager CameraViewChange");
			Assert.Equal(state, GUIManager.instance.cameraState);
			// Sequences of bools are compared element by element, so only the selected view's
			// camera may be active.
			Assert.Equal(views.Select(v => v == view), views.Select(v => Host.Find(v).activeSelf));
			Assert.Equal(state == 1, Host.Find("scopeView").activeSelf && Host.Find("zoomButton").activeSelf);
			Assert.Equal(state == 2, Host.Find("focusSprite").activeSelf);
		}
	}

	[Fact]
	public void ZoomStepsStopAtTheirEnds()
	{
		Run("load Level", "wait 0.1", "click GUIManager ZoomInButton");
		Assert.Equal("1x", Text("zoomValue"));
		Run("click GUIManager ZoomButton", "click GUIManager ZoomButton", "click GUIManager ZoomButton", "click GUIManager ZoomButton");
		Assert.Equal("8x", Text("zoomValue"));
		// 7.5 equals the stub Camera's default field of view of 60 divided by 8. Four ZoomButton
		// clicks must stop at 8x, and one ZoomIn then gives 15.
		Assert.Equal((7.5f, 8), (Get<Camera>("scopeCamera").fieldOfView, GUIManager.instance.zoomInt));
		Run("click GUIManager ZoomInButton");
		Assert.Equal(15f, Get<Camera>("scopeCamera").fieldOfView);
	}

	[Fact]
	public void AShellExplodesOnAnEnemyAndDamagesIt()
	{
		Run("load Level", "wait 0.1");
		// The enemy is placed 40 units along z from the tank and 2 units up, in the line of the
		// first shot.
		var enemy = Spawn("Enemy", new Vector3(0, 2, 40));
		Run("click GUIManager ShotButton", "wait 0.5");
		// One shell halves the first enemy's health bar and leaves damage smoke under the enemy,
		// and the shell object itself is gone.
		Assert.Equal(0.5f, Get<UISprite>("hp0").fillAmount);
		Assert.Contains(enemy.GetComponentsInChildren<Transform>(), t => t.gameObject.name == "Tank_DamageSmoke");
		Assert.Null(Host.Find("PlayerBullet"));
	}

	[Fact]
	public void TheShotButtonRefillsInFourSeconds()
	{
		Run("load Level", "wait 0.1", "tap AimJoyStick", "wait 3.9", "tap AimJoyStick");
		// With a 4-second refill, 3.9 seconds gives about 0.975. The second tap must therefore not
		// fire or reset the bar.
		Assert.InRange(Get<UISprite>("shotButton").fillAmount, 0.97f, 0.99f);
		Run("wait 0.12");
		// After 4.02 seconds in all the bar is full, and the next tap empties it to 0.
		Assert.Equal(1f, Get<UISprite>("shotButton").fillAmount);
		Run("tap AimJoyStick");
		Assert.Equal(0f, Get<UISprite>("shotButton").fillAmount);
	}
}
