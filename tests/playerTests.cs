/*
 * Checks the two player characters through the test host: switching control with F1 and F2,
 * turning and moving, the computer-driven partner, both guns and their bullets, and damage shown
 * on the HUD. Each test starts or restarts a stage through game.start or game.waveOne, runs
 * frames, and then reads positions, components and the printed screen. The properties one and two
 * look the players up by name on every use, so they still find the new objects after a level
 * reload replaces the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class playerTests {

	static GameObject one { get { return game.find("humanMake_Model_One"); } }
	static GameObject two { get { return game.find("player2"); } }

	[Fact]
	public void functionKeysSwitchControlAndSurvivorIsTakenOver() {
		game.start("Stage_1");
		string screen = game.run("1 F2");
		Assert.Contains("* player2", screen);
		Assert.Contains("camera=player2/Camera", screen);
		// The player not under control is driven by its NavMeshAgent with its CharacterController
		// off. Moving the controlled player two to z=10 makes the partner, player one, follow it
		// past z=1.5 within 60 frames.
		Assert.True(one.GetComponent<NavMeshAgent>().enabled);
		Assert.False(one.GetComponent<CharacterController>().enabled);
		Assert.True(two.GetComponent<CharacterController>().enabled);
		two.transform.position = new Vector3(2, 0, 10);
		game.run("60");
		Assert.True(one.transform.position.z > 1.5f);

		screen = game.run("1 F1");
		Assert.Contains("* humanMake_Model_One", screen);
		Assert.Contains("camera=humanMake_Model_One/Camera", screen);
		Assert.True(two.GetComponent<NavMeshAgent>().enabled);

		// When the controlled player dies, control and camera pass to the survivor. Once both are
		// dead, the GameOverCamera takes over.
		one.GetComponent<playerOneHealth>().health = 0;
		screen = game.run("2");
		Assert.Contains("* player2", screen);
		Assert.Contains("camera=player2/Camera", screen);
		two.GetComponent<playerTwoHealth>().health = 0;
		Assert.Contains("camera=GameOverCamera", game.run("2"));
	}

	[Fact]
	public void mouseTurnsWalksRunsAndDoorsStop() {
		game.start("Stage_1");
		// One frame with MouseX=5 turns the player to face 10. Resetting the rotation afterwards
		// makes the walking runs below go straight along +z.
		Assert.Contains("* humanMake_Model_One x=0.00 z=0.00 facing=10", game.run("1 MouseX=5"));
		one.transform.rotation = Quaternion.identity;
		game.run("60 W");
		Assert.Equal(1f, one.transform.position.z, 2);
		Assert.True(one.GetComponent<Animator>().GetBool("isWalking"));
		game.run("60 W CapsLock");
		// Walking for 60 frames covers 1 unit, and 60 more frames with CapsLock held reach z=4.
		// Running is therefore three times as fast as walking: 3 units against 1.
		Assert.Equal(4f, one.transform.position.z, 2);
		Assert.True(one.GetComponent<Animator>().GetBool("isRunning"));
		game.run("1");
		Assert.False(one.GetComponent<Animator>().GetBool("isWalking"));
		Assert.False(one.GetComponent<Animator>().GetBool("isRunning"));
		// Releasing every key clears both animator flags. Turning with the mouse while W is held
		// still gives facing=10 from zero.
		Assert.Matches(@"\* humanMake_Model_One [^\n]* facing=10\n", game.run("1 W MouseX=5"));

		// From z=36 the closed door holds player one at about z=37. Only after one wave counts as
		// cleared can they walk past z=38.5.
		one.transform.position = new Vector3(0, 0, 36);
		game.run("120 W");
		Assert.Equal(37f, one.transform.position.z, 1);
		game.get<stageOneManager>("stage1Manager").setCountWaves(1);
		game.run("120 W");
		Assert.True(one.transform.position.z > 38.5f);
	}

	[Fact]
	public void partnerRegroupsThenAttacksTheTargetAndFallsBack() {
		game.start("Stage_1");
		one.transform.position = new Vector3(0, 0, -10);
		game.run("30");
		// With player one moved to z=-10, the partner regroups: after 30 frames it is about 1 unit
		// from (2,0,0), and after 300 more it stops between 2.9 and 3 units from player one.
		Assert.Equal(1f, Vector3.Distance(two.transform.position, new Vector3(2, 0, 0)), 1);
		game.run("300");
		float gap = Vector3.Distance(one.transform.position, two.transform.position);
		Assert.True(gap < 3 && gap > 2.9f, "partner stops within 3, was " + gap);

		GameObject general = game.waveOne();
		// Firing at the wave sets player one's target to the general. Pressing T then sends the
		// partner into attack: it closes to within 7 units, faces the target horizontally (dot
		// product above 0.99), and fires bullets whose source is player2.
		game.run("5 Mouse0");
		Assert.Equal(general, one.GetComponentInChildren<playerOneShooting>().getEnemyPos());
		game.run("1", "1 T", "240");
		Assert.Equal("attack", two.GetComponent<player_inactive_Movement>().status);
		Assert.Equal(general, two.GetComponentInChildren<playerTwoShooting>().getEnemyPos());
		GameObject target = general;
		float distance = Vector3.Distance(two.transform.position, target.transform.position);
		Assert.True(distance <= 7, "partner stops within 7, was " + distance);
		Vector3 toTarget = target.transform.position - two.transform.position;
		Assert.True(Vector3.Dot(two.transform.forward, new Vector3(toTarget.x, 0, toTarget.z).normalized) > 0.99f);
		GameObject shot = GameObject.FindGameObjectWithTag("playerBullet");
		Assert.Equal("player2", shot.GetComponent<playerBulletScript>().getSourceHitName());
		// Setting the general's count to 0 ends the attack, and the partner goes back to regroup.
		general.GetComponent<enemyGeneral>().count = 0;
		game.run("2");
		Assert.Equal("regroup", two.GetComponent<player_inactive_Movement>().status);
	}

	[Fact]
	public void minigunFiresOnTheLightCycleOnlyWhileNotRunning() {
		GameObject general = game.waveOne();
		Transform barrel = game.find("minigun_barrel_1").transform;
		Quaternion still = barrel.rotation;
		// Twenty frames of firing give exactly two minigun bullets. Meanwhile the barrel spins and
		// the sound and muzzle light are on; one frame without Mouse0 turns the sound, particles
		// and light off.
		game.run("20 Mouse0");
		GameObject[] shots = GameObject.FindGameObjectsWithTag("playerBullet");
		Assert.Equal(2, shots.Length);
		Assert.Equal("humanMake_Model_One", shots[0].GetComponent<playerBulletScript>().getSourceHitName());
		Assert.NotEqual(still, barrel.rotation);
		Assert.True(one.GetComponent<AudioSource>().isPlaying);
		Assert.True(one.GetComponentInChildren<Light>().enabled);
		Assert.Equal(general, one.GetComponentInChildren<playerOneShooting>().getEnemyPos());

		game.run("1");
		Assert.False(one.GetComponent<AudioSource>().isPlaying);
		Assert.False(one.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(one.GetComponentInChildren<Light>().enabled);

		// The 40 idle frames let the earlier shots expire, since the last test below shows a
		// missed shot gone within 30 frames. Running while firing then leaves no minigun bullets
		// at all.
		game.run("40", "40 W CapsLock Mouse0");
		Assert.Empty(GameObject.FindGameObjectsWithTag("playerBullet"));
	}

	[Fact]
	public void laserFiresBurstsWhileRunning() {
		game.start("Stage_1");
		game.run("1 F2");
		// Player two's laser fires once a frame while running: 8 frames give 8 shots. The next 10
		// frames give fewer than 10 more, because it fires in bursts.
		game.run("8 W CapsLock Mouse0");
		GameObject[] shots = GameObject.FindGameObjectsWithTag("playerBullet");
		Assert.Equal(8, shots.Length);
		Assert.Equal("player2", shots[0].GetComponent<playerBulletScript>().getSourceHitName());
		game.run("10 W CapsLock Mouse0");
		Assert.True(GameObject.FindGameObjectsWithTag("playerBullet").Length < 18);
	}

	[Fact]
	public void bulletsSparkOnHitsAndGoInTime() {
		GameObject general = game.waveOne();
		game.run("1 Mouse0");
		GameObject shot = GameObject.FindGameObjectWithTag("playerBullet");
		// A hit on the general lowers its count by one, from 1000 to 999. It also records player
		// one as the hitter, turns the spark red and switches the halo off, and the bullet is gone
		// within 6 more frames.
		game.run("17");
		Assert.Equal(999, general.GetComponent<enemyGeneral>().count);
		Assert.Equal("humanMake_Model_One", general.GetComponent<enemyGeneral>().getEnemyName());
		Assert.Equal(Color.red, shot.GetComponent<ParticleSystem>().startColor);
		Assert.False(shot.GetComponent<Halo>().enabled);
		game.run("6");
		Assert.True(shot == null);

		game.start("Stage_1");
		// From z=30 the shot meets no enemy, and its spark turns black.
		one.transform.position = new Vector3(0, 0, 30);
		game.run("1 Mouse0");
		shot = GameObject.FindGameObjectWithTag("playerBullet");
		game.run("12");
		Assert.Equal(Color.black, shot.GetComponent<ParticleSystem>().startColor);

		game.start("Stage_1");
		// A shot that hits player two, placed 2.5 ahead, gives a white spark.
		two.transform.position = new Vector3(0, 0, 2.5f);
		game.run("1 Mouse0");
		shot = GameObject.FindGameObjectWithTag("playerBullet");
		game.run("2");
		Assert.False(shot.GetComponent<Halo>().enabled);
		Assert.Equal(Color.white, shot.GetComponent<ParticleSystem>().startColor);
		game.run("6");
		Assert.True(shot == null);

		game.start("Stage_1");
		game.run("1 Mouse0");
		shot = GameObject.FindGameObjectWithTag("playerBullet");
		// A shot that hits nothing still exists after 28 frames and is gone 2 frames later.
		game.run("28");
		Assert.True(shot != null);
		game.run("2");
		Assert.True(shot == null);
	}

	[Fact]
	public void enemyShotsCostHealthAndDeathShowsOnTheHud() {
		game.waveOne();
		// After 120 frames under wave 1's fire, the health lost is positive and even. The bar's
		// fill equals 1 - lost/10000, so losing 200 shows 0.98.
		game.run("120");
		playerOneHealth health = one.GetComponent<playerOneHealth>();
		int lost = 10000 - health.health;
		Assert.True(lost > 0 && lost % 2 == 0);
		Assert.Equal(1 - lost / 10000f, game.get<Image>("playerOneHealthBar").fillAmount, 4);
		Assert.Equal("enemy", health.getEnemyByHit().tag);
		Assert.Contains("playerOneHealthLogo=\"HP: " + health.health + "/10000\"", host.screen());

		// Once player one dies, the manager marks them not alive. The HUD shows "HP:0", without a
		// space, and a red icon, and player one's position line is gone from the screen.
		health.health = 0;
		string screen = game.run("2");
		Assert.False(game.get<genPlayerManager>("player_Manager").setAlivePlOne);
		Assert.Contains("playerOneHealthLogo=\"HP:0/10000\"", screen);
		Assert.Contains("playerOneIcon=red", screen);
		Assert.DoesNotContain("humanMake_Model_One x=", screen);
	}
}
