/*
 * Exercises the enemy behaviour of Stage_1 and Stage_2 by placing players and enemies, advancing
 * the scene through `game.run`, and then checking positions, the names enemies report as their
 * target, `count` values, bullets and health bars. Spawned enemies are looked up by their
 * "(Clone)" names. Player one is the object named "humanMake_Model_One". Several tests build on
 * the two shared helpers: one spawns a lone guard that shoots at player one, and the other leaves
 * only player two, far from every enemy.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class enemyTests {

	/// <summary>
	/// This is looked up again on every access. A test that reloads the scene with `game.waveOne`
	/// therefore gets the new player one instead of the destroyed one.
	/// </summary>
	static GameObject one { get { return game.find("humanMake_Model_One"); } }

	static GameObject enemy(string name) {
		return game.find(name + "(Clone)");
	}

	static float gap(GameObject a, GameObject b) {
		return Vector3.Distance(a.transform.position, b.transform.position);
	}

	// A guard 5 units in front of player one fires its first shot at him.
	static GameObject guardFiresAtPlayerOne() {
		game.start("Stage_1");
		GameObject prefab = game.get<playerTriggerWaveOne>("Wave1TriggerStart").enemyGuardOnePref;
		Object.Instantiate(prefab, new Vector3(0, 0, -5), Quaternion.Euler(0, 180, 0));
		one.transform.position = new Vector3(0, 0, -10);
		game.run("1");
		return GameObject.FindGameObjectWithTag("enemyBullet");
	}

	// Player two takes over where no enemy can see it, and player one is removed.
	static void onlyPlayerTwoFarAway() {
		GameObject two = game.find("player2");
		game.run("1 F2");
		// (60, 0, -60) puts player two out of sight of every enemy. Zeroing player one's health
		// afterwards leaves player two as the only candidate target.
		two.transform.position = new Vector3(60, 0, -60);
		one.GetComponent<playerOneHealth>().health = 0;
	}

	[Fact]
	public void squadChasesTheSeenPlayerAndRegroupsWhenItIsGone() {
		game.waveOne();
		game.run("300");
		GameObject general = enemy("enemyGeneral");
		Assert.Equal("humanMake_Model_One", general.GetComponent<enemyGeneral>().getEnemyName());
		foreach (string name in new[] { "enemyGeneral", "enemyLieutenant", "enemyGuard_1", "enemyGuard_2" }) {
			float distance = gap(enemy(name), one);
			// Each member must stop between 4 and 5 units from player one, so it is chasing
			// without closing right in.
			Assert.True(distance < 5 && distance > 4, name + " halts within 5, was " + distance);
		}

		onlyPlayerTwoFarAway();
		game.run("300");
		// An empty name means the general no longer has a target once player one is gone.
		Assert.Equal("", general.GetComponent<enemyGeneral>().getEnemyName());
		foreach (string name in new[] { "enemyLieutenant", "enemyGuard_1", "enemyGuard_2" }) {
			Assert.True(gap(enemy(name), general) < 5, name + " back at the general");
		}
	}

	[Fact]
	public void lieutenantRelaysAndSendsTheGuardsOnceTheGeneralIsDead() {
		game.waveOne();
		one.transform.position = new Vector3(-3, 0, 12);
		GameObject lieutenant = enemy("enemyLieutenant");
		GameObject general = enemy("enemyGeneral");
		game.run("1 Mouse0", "20");
		Assert.Equal("humanMake_Model_One", lieutenant.GetComponent<enemyLieutenant>().getEnemyName());
		Assert.Equal(699, lieutenant.GetComponent<enemyLieutenant>().count);
		Assert.Equal("humanMake_Model_One", general.GetComponent<enemyGeneral>().getEnemyName());

		general.GetComponent<enemyGeneral>().count = 0;
		game.run("400");
		// Unity's overloaded equality makes a destroyed object compare equal to null, so this
		// checks that zeroing `count` got the general removed.
		Assert.True(general == null);
		Assert.True(gap(enemy("enemyGuard_1"), one) < 5);
		Assert.True(gap(enemy("enemyGuard_2"), one) < 5);
		// The lieutenant stays back while the guards are alive. The last block zeroes both guards
		// and then expects the lieutenant to close in itself.
		Assert.True(gap(lieutenant, one) > 5);

		enemy("enemyGuard_1").GetComponent<enemyGuard>().count = 0;
		enemy("enemyGuard_2").GetComponent<enemyGuard>().count = 0;
		game.run("400");
		Assert.True(gap(lieutenant, one) < 5);
	}

	[Fact]
	public void guardsChaseWhomTheySeeElseFollowTheLieutenantThenTheGeneralThenTheHealer() {
		game.start("Stage_1");
		game.find("player2").transform.position = new Vector3(60, 0, -60);
		one.transform.position = new Vector3(8, 0, 9.5f);
		game.run("1");
		GameObject guard = enemy("enemyGuard_1");
		GameObject chaser = enemy("enemyGuard_2");
		// The chaser is 10.5 units in front of player one and faces -z towards him. Guard_1 is
		// left where it cannot see him, so it should stay within 1 unit of the lieutenant.
		chaser.transform.position = new Vector3(8, 0, 20);
		chaser.transform.rotation = Quaternion.Euler(0, 180, 0);
		game.run("120");
		Assert.Equal("", guard.GetComponent<enemyGuard>().getEnemyName());
		Assert.True(gap(guard, enemy("enemyLieutenant")) < 1);
		Assert.Equal("humanMake_Model_One", chaser.GetComponent<enemyGuard>().getEnemyName());
		float distance = gap(chaser, one);
		Assert.True(distance < 5 && distance > 4, "guard halts within 5, was " + distance);
		// Moving player one 14 units along x checks that the chaser keeps following and again
		// halts within 4 to 5 units.
		one.transform.position = new Vector3(-6, 0, 9.5f);
		game.run("240");
		distance = gap(chaser, one);
		Assert.True(distance < 5 && distance > 4, "guard follows and halts within 5, was " + distance);

		enemy("enemyLieutenant").GetComponent<enemyLieutenant>().count = 0;
		// The general is moved out to x = 20 so that the guard's move towards it is measurable.
		enemy("enemyGeneral").transform.position = new Vector3(20, 0, 25);
		game.run("600");
		Assert.True(gap(guard, enemy("enemyGeneral")) < 5);

		enemy("enemyGeneral").GetComponent<enemyGeneral>().count = 0;
		enemy("enemyHealer").transform.position = new Vector3(-20, 0, 25);
		// The two runs come before `before` is sampled. The 60 runs after it must show the guard
		// moving more than 3 units towards the healer at x = -20.
		game.run("2");
		Vector3 before = guard.transform.position;
		game.run("60");
		Assert.True(guard.transform.position.x < before.x - 3);
	}

	[Fact]
	public void healerFollowsHealsTheWoundedAndDies() {
		game.waveOne();
		onlyPlayerTwoFarAway();
		game.run("300");
		GameObject healer = enemy("enemyHealer");
		Assert.True(gap(healer, enemy("enemyGeneral")) < 5);

		GameObject guard = enemy("enemyGuard_1");
		guard.GetComponent<enemyGuard>().count = 200;
		// The loop stops on the first run where `count` is no longer 200, meaning a heal has
		// landed. It is capped at 300 runs.
		for (int frames = 0; frames < 300 && guard.GetComponent<enemyGuard>().count == 200; frames++) {
			game.run("1");
		}
		Assert.Equal(guard, healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget());
		Assert.True(gap(healer, guard) < 3);
		// A dot product above 0.99 means the healer faces the guard to within about 8 degrees.
		Assert.True(Vector3.Dot(healer.transform.forward, (guard.transform.position - healer.transform.position).normalized) > 0.99f);
		// 200 plus the first heal gives 202. After another 240 runs the guard must exceed 250, and
		// the healer's aid target reverts to the healer itself.
		Assert.Equal(202, guard.GetComponent<enemyGuard>().count);
		game.run("240");
		Assert.True(guard.GetComponent<enemyGuard>().count > 250);
		Assert.Equal(healer, healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget());

		// A patient standing on a step: the ray back from its feet reaches the healer.
		guard = enemy("enemyGuard_2");
		guard.GetComponent<enemyGuard>().count = 200;
		// The guard is 6 units along x and raised by 0.5, as if standing on a step.
		guard.transform.position = healer.transform.position + new Vector3(6, 0.5f, 0);
		game.run("60");
		Assert.True(guard.GetComponent<enemyGuard>().count > 200);

		GameObject general = enemy("enemyGeneral");
		general.GetComponent<enemyGeneral>().count = 400;
		game.run("240");
		// The general's `count` must rise from 400 in whole steps of 5, for example to 405, 410
		// and so on.
		Assert.Equal(0, (general.GetComponent<enemyGeneral>().count - 400) % 5);
		Assert.True(general.GetComponent<enemyGeneral>().count > 400);

		// `count` on `enemyHealer` is non-public, so it is set to 1 through reflection, after
		// which a single hit from player two destroys the healer.
		typeof(enemyHealer).GetField("count", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(healer.GetComponent<enemyHealer>(), 1);
		// The healer is placed 4 units in +z from player two at (60, 0, -60), and player two is
		// turned to face +z, straight at it.
		healer.transform.position = new Vector3(60, 0, -56);
		game.find("player2").transform.rotation = Quaternion.identity;
		game.run("2");
		Assert.True(healer != null);
		game.run("1 Mouse0", "30");
		Assert.True(healer == null);
		// After the healer dies, the general reports player two as its target.
		Assert.Equal("player2", general.GetComponent<enemyGeneral>().getEnemyName());
	}

	[Fact]
	public void enemyGunsFireBurstsWithinFifteenAndStopBeyond() {
		game.waveOne();
		game.run("30");
		GameObject general = enemy("enemyGeneral");
		GameObject[] shots = GameObject.FindGameObjectsWithTag("enemyBullet");
		Assert.NotEmpty(shots);
		// At least one bullet must report "enemyGeneral(Clone)" from `getHitName`.
		Assert.Contains(shots, shot => shot.GetComponent<enemyBullet>().getHitName() == "enemyGeneral(Clone)");
		Assert.True(general.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("humanMake_Model_One", general.GetComponent<enemyGeneral>().getEnemyName());

		one.transform.position = new Vector3(0, 0, -20);
		game.run("1");
		Assert.False(general.GetComponent<AudioSource>().isPlaying);
		// Once player one moves to z = -20, the general's gun sound stops and its light's range
		// drops to 0.
		Assert.Equal(0, general.GetComponentInChildren<Light>().range);
	}

	[Fact]
	public void enemyBulletsBurstBlackOnWallsRedOnPlayersAndGoInTime() {
		game.start("Stage_1");
		GameObject prefab = game.get<playerTriggerWaveOne>("Wave1TriggerStart").enemyGuardOnePref;
		Object.Instantiate(prefab, new Vector3(0, 0, 44), Quaternion.Euler(0, 180, 0));
		one.transform.position = new Vector3(0, 0, 40);
		game.run("1");
		GameObject shot = GameObject.FindGameObjectWithTag("enemyBullet");
		Assert.NotNull(shot);
		// Player one steps aside, so the shot flies on to a wall. It turns black by run 8, still
		// exists after 13 runs, and is gone after 14.
		one.transform.position = new Vector3(20, 0, 0);
		game.run("8");
		Assert.Equal(Color.black, shot.GetComponent<ParticleSystem>().startColor);
		game.run("5");
		Assert.True(shot != null);
		game.run("1");
		Assert.True(shot == null);

		shot = guardFiresAtPlayerOne();
		one.transform.position = new Vector3(20, 0, 0);
		// With player one out of the way, this shot still exists after 29 runs and disappears on
		// the 30th.
		game.run("29");
		Assert.True(shot != null);
		game.run("1");
		Assert.True(shot == null);

		shot = guardFiresAtPlayerOne();
		game.run("6");
		// A hit on player one lowers his health to 9998. It turns the burst red and disables the
		// halo, and the shot is gone 6 runs later.
		Assert.Equal(9998, one.GetComponent<playerOneHealth>().health);
		Assert.Equal(Color.red, shot.GetComponent<ParticleSystem>().startColor);
		Assert.False(shot.GetComponent<Halo>().enabled);
		game.run("6");
		Assert.True(shot == null);
	}

	[Fact]
	public void stageTwoGuardsGunReportsToItsOwnScript() {
		game.start("Stage_2");
		one.transform.position = new Vector3(0, 0, 14);
		game.run("620");
		// This stage's guard is found by its own "guardSolo(Clone)" name, and its target is read
		// from `enemyGuardStandAlone`.
		Assert.Equal("humanMake_Model_One", game.find("guardSolo(Clone)").GetComponent<enemyGuardStandAlone>().getEnemyName());
	}

	[Fact]
	public void healthBarsFaceTheControlledPlayerAndShrinkByOneHit() {
		game.waveOne();
		game.run("1 Mouse0", "17");
		Transform bar = enemy("enemyGeneral").GetComponentInChildren<enemyGeneralHealth>().transform;
		// One hit takes the general's bar fill from 1 to 0.999.
		Assert.Equal(0.999f, bar.GetComponent<Image>().fillAmount, 4);
		Assert.True(Vector3.Dot(bar.forward, (one.transform.position - bar.position).normalized) > 0.999f);
		// After "1 F2", the same bar must face player two instead of player one.
		game.run("1 F2");
		GameObject two = game.find("player2");
		Assert.True(Vector3.Dot(bar.forward, (two.transform.position - bar.position).normalized) > 0.999f);

		// The scene is set up again, so the `one` looked up below is the new player one.
		game.waveOne();
		one.transform.position = new Vector3(3, 0, 12);
		game.run("1 Mouse0", "17");
		Assert.Equal(0.998f, enemy("enemyGuard_1").GetComponentInChildren<Image>().fillAmount, 4);
		// Only the guard that was shot, at fill 0.998, changes. The other guard's bar stays full
		// at 1.
		Assert.Equal(1f, enemy("enemyGuard_2").GetComponentInChildren<Image>().fillAmount);
	}
}
