/*
 * Tests of a battle round: enemy spawning, movement, alerts, damage to and from enemies, the
 * timer, round end and a thrown bomb. They often call game methods directly or set static fields,
 * such as GameLevel.currentTime and GameManager.diedEnemyCount, to reach a state quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void EnemiesSpawnFaceThePlayerAndTwoHitsWreckOne()
	{
		// With seed 2, three enemies are expected to be present after 3.1 seconds, each with a
		// full health bar.
		Run("seed 2", "load Level", "wait 3.1");
		var enemies = Object.FindObjectsOfType<EnemyTank>();
		Assert.Equal(3, enemies.Length);
		Assert.All(new[] { "hp0", "hp1", "hp2" }, hp => Assert.Equal(1f, Get<UISprite>(hp).fillAmount));
		var enemy = enemies[0];
		Vector3 toPlayer = (Tank.position - enemy.transform.position).normalized;
		// The enemy's forward must lie within 0.05 of the unit vector towards the player.
		Assert.True(Vector3.Distance(enemy.transform.forward, toPlayer) < 0.05f);
		Vector3 start = enemy.transform.position;
		Run("wait 1");
		Assert.True(Vector3.Distance(start, enemy.transform.position) > 2);
		// The first hit halves the enemy's bar and the second hides it, but the kill label changes
		// only on the third call.
		enemy.SetDamage(1, enemy.transform.position);
		Assert.Equal(0.5f, Get<UISprite>("hp" + enemy.hpID).fillAmount);
		enemy.SetDamage(1, enemy.transform.position);
		Assert.False(Host.Find("hp" + enemy.hpID).activeSelf);
		enemy.SetDamage(1, enemy.transform.position);
		Assert.Equal("1", Text("killedCountLabel"));
		// The wreck must be gone within 1.1 seconds, and 2 seconds later the count must be back to
		// three.
		Run("wait 1.1");
		Assert.False(enemy);
		Run("wait 2");
		Assert.Equal(3, Object.FindObjectsOfType<EnemyTank>().Length);
	}

	[Fact]
	public void EnemiesAlertUnder320AndBackOffUnder240()
	{
		Run("load Level", "wait 0.1");
		var enemy = Spawn("Enemy", Vector3.zero).GetComponent<EnemyTank>();
		// Alert labels accumulate: one at 200 and a second at 300, but none is added at 400. Only
		// at 200 does moveSpeed turn negative.
		foreach (var (distance, alerts, speedSign) in new[] { (200f, 1, -1f), (300f, 2, 1f), (400f, 2, 1f) })
		{
			enemy.transform.position = Tank.position + new Vector3(0, 0, distance);
			enemy.Shot(1);
			Assert.Equal(alerts, Host.Find("centerTransform").GetComponentsInChildren<UILabel>().Length);
			Assert.Equal(speedSign, Mathf.Sign(enemy.moveSpeed));
		}
		// Each of the three Shot calls leaves a missile, whatever the distance.
		Assert.Equal(3, Object.FindObjectsOfType<MoverMissile>().Length);
	}

	[Fact]
	public void AnEnemyShellLowersTheArmorShakesAndFlashes()
	{
		Run("load Level", "wait 0.1");
		// The enemy shell starts 15 units along z from the tank, turned 180 degrees to face back
		// towards it.
		Spawn("Bullet/EnemyBullet", new Vector3(0, 0, 15), 180);
		Vector3 camera = Host.Find("AboveCamera").transform.localPosition;
		Run("wait 0.2");
		// One shell takes the armor slider from 1 to 0.96 and shifts the camera. The fire overlay
		// is left partly faded, and the camera returns to rest after another second.
		Assert.Equal(0.96f, Get<UISlider>("damageValue").value);
		Assert.NotEqual(camera, Host.Find("AboveCamera").transform.localPosition);
		Assert.InRange(Get<UISprite>("fire").alpha, 0.5f, 0.99f);
		Run("wait 1");
		Assert.Equal(camera, Host.Find("AboveCamera").transform.localPosition);
	}

	[Fact]
	public void The26thHitKillsThePlayerAndEndsTheRound()
	{
		Run("load Level", "wait 0.1");
		var tank = Tank.GetComponent<Tank>();
		// 25 hits at the 0.04 step seen in the enemy-shell test empty the slider, yet the game is
		// not over until the 26th.
		Enumerable.Range(0, 25).ToList().ForEach(i => tank.SetDamage());
		Assert.Equal(0f, Get<UISlider>("damageValue").value);
		Assert.False(Host.Find("gameOverLabel").activeSelf);
		tank.SetDamage();
		Assert.Equal("Died!", Text("damageLabel"));
		Assert.True(Host.Find("gameOverLabel").activeSelf);
		// The round must still be on after 2.9 seconds and back at the MainMenu by 3.1.
		Run("wait 2.9");
		Assert.Equal("Level", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheTimerCountsDownAndRunsOut()
	{
		Run("load Level", "wait 1.1");
		Assert.Equal("02:59", Text("timeLabel"));
		// Setting the static timer to 1 skips to the last second.
		GameLevel.currentTime = 1;
		Run("wait 1");
		Assert.Equal("00:00", Text("timeLabel"));
		Assert.False(Host.Find("gameOverLabel").activeSelf);
		Run("wait 1");
		Assert.Equal("time_out", Text("gameOverLabel"));
		Run("wait 3.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RoundEndSavesCoinsAndTheHighScore()
	{
		// Kills of 2 and then 1 over two rounds should add up to 300 coins. The score keeps only
		// the higher round, 2.
		foreach (var kills in new[] { 2, 1 })
		{
			Run("load Level", "wait 0.1");
			GameManager.diedEnemyCount = kills;
			Run("click GUIManager ButtonQuit", "wait 0.02");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
		PlayerPrefs.path = PlayerPrefs.path;
		Run("load Armory");
		Assert.Equal(new[] { "2", "300" }, new[] { Text("scoreLabel"), Text("moneyLabel") });
	}

	[Fact]
	public void AThrownBombLeavesItsExplosion()
	{
		Run("load Level", "wait 0.1");
		var bomb = new GameObject("Bomb");
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<ThrowBombSkill>().DamageSkill = (GameObject)Resources.Load("Explosion");
		Run("wait 1");
		Vector3 flown = bomb.transform.position;
		// After one second the bomb must have moved up and forward.
		Assert.True(flown.y > 1 && flown.z > 1);
		Run("wait 1.98");
		Vector3 last = bomb.transform.position;
		Run("wait 0.04");
		Assert.False(bomb);
		// Between 2.98 and 3.02 seconds the bomb is destroyed, and its Explosion must appear
		// within 1 unit of its last position.
		Assert.True(Vector3.Distance(Host.Find("Explosion").transform.position, last) < 1);
	}
}
