/*
 * Builds each level's objects when the engine loads it. register hands the three builders to
 * Engine, and each builder creates GameObjects, adds components and fills the scripts' fields.
 * Both stages begin by calling stage, which clears the button table and sets the three shot
 * prefabs in static fields. gun and enemy read those fields, so stage must run before any gun or
 * enemy is built. The buttons table is what the host's click command searches and what its screen
 * lists, and fields whose names are built from strings are filled by reflection through set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code, with the names that the scripts look up and nothing
/// more: no art, no scene files. Stage_1 is a straight course along +z.
/// </summary>
public static class scenes {

	// The buttons of the scene, and what each one calls when clicked.
	public static Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	/// <summary>
	/// The shot prefabs of the current stage, replaced each time stage runs. gun hands them to the
	/// guns it builds, so they stay null until the first stage is loaded.
	/// </summary>
	static GameObject playerBullet;
	static GameObject enemyBullet;
	static GameObject healBeam;

	/// <summary>
	/// host.start calls this before loading MainMenu, so all three builders are known by name
	/// before any level is asked for.
	/// </summary>
	public static void register() {
		Engine.AddLevel("MainMenu", mainMenu);
		Engine.AddLevel("Stage_1", stageOne);
		Engine.AddLevel("Stage_2", stageTwo);
	}

	static void mainMenu() {
		// Clearing keeps only this level's buttons in the table that the host clicks and lists.
		buttons.Clear();
		// Named uiBGMain so that the host's screen lists it with the characters, giving its
		// position and facing.
		GameObject background = new GameObject("uiBGMain");
		mainMenuPicker picker = new GameObject("mainMenu").AddComponent<mainMenuPicker>();
		picker.uiBGMain = background;
		// A null parent makes these top-level buttons; the picker's methods run when they are
		// clicked.
		button("startNewGame", null, picker.startNewGame);
		button("exitGame", null, picker.exitGame);
	}

	static void stageOne() {
		// stage runs first because it sets enemyBullet and healBeam, which the enemy calls below
		// hand to the guns.
		gameManager manager = stage("Waves cleared");
		manager.stageManagerStatus = new GameObject("stage1Manager");
		manager.stageManagerStatus.AddComponent<stageOneManager>();
		// This order must match roles in wave: each wave gives squad[i] to the field named from
		// roles[i], so index 3 is guard one and index 4 is guard two.
		GameObject[] squad = {
			enemy<enemyGeneral, enemyGeneralHealth, enemyGeneralShooting>("enemyGeneral"),
			enemy<enemyLieutenant, enemyLieutenantHealth, enemyLieutenantShooting>("enemyLieutenant"),
			enemy<enemyHealer, enemyHealerHealth, enemyHealerHealing>("enemyHealer"),
			enemy<enemyGuard, enemyGuardOneHealth, enemyGuardShooting>("enemyGuard_1"),
			enemy<enemyGuard, enemyGuardTwoHealth, enemyGuardShooting>("enemyGuard_2")
		};
		// Waves start at z 10, 45, 80 and 115 and end 25 further on, at 35, 70, 105 and 140; the
		// same five prefabs serve every wave.
		wave<playerTriggerWaveOne>(1, squad);
		wave<playerTriggerWaveTwo>(2, squad);
		wave<playerTriggerWaveThree>(3, squad);
		wave<playerTriggerWaveFourth>(4, squad);
		// The guides and doors sit just past the first wave's end trigger (z 35) and the last
		// wave's end trigger (z 140).
		particles("firstWaveGuide", new Vector3(0, 0, 37));
		particles("lastWaveGuide", new Vector3(0, 0, 142));
		// Each door is 10 wide and centred at x -5 or 5, so a pair spans x -10 to 10, as the
		// triggers do, and closes the course.
		door("leftDoorEntrance", -5, 38);
		door("rightDoorEntrance", 5, 38);
		door("leftDoorExit", -5, 143);
		door("rightDoorExit", 5, 143);
	}

	static void stageTwo() {
		stage("Guards killed");
		stageTwoManager spawner = new GameObject("stageTwoManager").AddComponent<stageTwoManager>();
		// The four spawn spots lie between the start trigger at z 5 and the end trigger at z 40,
		// and all of them face -z.
		spawner.spOne = spot("spOne", 0, 25);
		spawner.spTwo = spot("spTwo", -5, 28);
		spawner.spThree = spot("spThree", 5, 28);
		spawner.spFour = spot("spFour", 0, 32);
		// Built with enemyBody, so unlike the wave enemies it gets no health bar; its gun takes
		// the enemyBullet that stage has just set.
		spawner.guardSolo = enemyBody<enemyGuardStandAlone>("guardSolo");
		gun<enemyGuardShooting>(spawner.guardSolo, enemyBullet);
		// Each trigger's doors stand 3 further along z than the trigger itself.
		startTrigger start = trigger("startTrigger", 5).AddComponent<startTrigger>();
		start.startDoorLeft = door("leftDoorStart", -5, 8);
		start.startDoorRight = door("rightDoorStart", 5, 8);
		particles("particleStartLeft", new Vector3(-3, 0, 7));
		particles("particleStartRight", new Vector3(3, 0, 7));
		endTrigger end = trigger("endTrigger", 40).AddComponent<endTrigger>();
		end.endDoorLeft = door("leftDoorExit", -5, 43);
		end.endDoorRight = door("rightDoorExit", 5, 43);
		particles("particleEndLeft", new Vector3(-3, 0, 42));
		particles("particleEndRight", new Vector3(3, 0, 42));
	}

	// What both stages hold: managers, panels, camera, floor, the two players, the HUD and the
	// bullet prefabs.
	static gameManager stage(string label) {
		// Both stages start here, so the button table and the shot prefabs are reset on every
		// stage load.
		buttons.Clear();
		genPlayerManager players = new GameObject("player_Manager").AddComponent<genPlayerManager>();
		gameManager manager = new GameObject("gameManager").AddComponent<gameManager>();
		Transform parent = manager.transform;
		// The panels hang under gameManager, so the host's screen shows paths such as
		// gameManager/pauseMenu/resume. returnToMainMenu is in all three panels, and a click picks
		// the first shown one in the table's order.
		manager.pauseMenu = panel("pauseMenu", parent, ("resume", manager.resume), ("returnToMainMenu", manager.returnToMainMenu), ("exitGame", manager.exitGame));
		manager.gameOverPopUp = panel("gameOverPopUp", parent, ("retry", manager.retry), ("returnToMainMenu", manager.returnToMainMenu));
		manager.winPopUp = panel("winPopUp", parent, ("continueGame", manager.continueGame), ("returnToMainMenu", manager.returnToMainMenu));
		// Made disabled, so the host's screen names it only once it is enabled.
		new GameObject("GameOverCamera").AddComponent<Camera>().enabled = false;
		GameObject floor = new GameObject("floor");
		floor.tag = "ground";
		// A centre y of -0.5 and a height of 1 put the floor's top at y 0, where the bodies' feet
		// stand. It spans x -100 to 100 and z -100 to 300, past the last doors at 143.
		box(floor, new Vector3(0, -0.5f, 100), new Vector3(200, 1, 400));

		// The shots are built before the players and enemies because gun reads these fields.
		playerBullet = bullet<playerBulletScript>("playerBullet");
		enemyBullet = bullet<enemyBullet>("enemyBullet");
		// The heal beam gets a Rigidbody but, unlike the shots made by bullet, no script of its
		// own.
		healBeam = Engine.Prefab("healBeam");
		healBeam.tag = "healingBeam";
		box(healBeam, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
		healBeam.AddComponent<Rigidbody>();

		// Player one starts under control at the origin; player two starts two units to its right
		// and follows with its agent.
		GameObject one = player<playerOneHealth>("humanMake_Model_One", Vector3.zero, true);
		playerOneShooting minigun = gun<playerOneShooting>(one, playerBullet);
		child("minigun_barrel_1", new Vector3(0.1f, 0, 0.2f), minigun.gameObject);
		child("minigun_barrel_2", new Vector3(-0.1f, 0, 0.2f), minigun.gameObject);
		GameObject two = player<playerTwoHealth>("player2", new Vector3(2, 0, 0), false);
		gun<playerTwoShooting>(two, playerBullet);
		players.playerOne = one;
		players.playerTwo = two;
		players.plOneCam = one.GetComponentInChildren<Camera>();
		players.plTwoCam = two.GetComponentInChildren<Camera>();
		players.ctrlPlayerOne = one.GetComponent<CharacterController>();
		players.ctrlPlayerTwo = two.GetComponent<CharacterController>();

		// These bars are top-level Images, so the host lists them by bare name; enemy bars are
		// children and show as enemyName/healthBar.
		new GameObject("playerOneHealthBar").AddComponent<Image>();
		new GameObject("playerTwoHealthBar").AddComponent<Image>();
		text("playerOneHealthLogo", "").AddComponent<playerOneLogo>();
		text("playerTwoHealthLogo", "").AddComponent<playerTwoLogo>();
		GameObject iconOne = new GameObject("playerOneIcon");
		iconOne.AddComponent<RawImage>();
		iconOne.AddComponent<playerOneIcon>();
		GameObject iconTwo = new GameObject("playerTwoIcon");
		iconTwo.AddComponent<RawImage>();
		iconTwo.AddComponent<playerTwoIcon>();
		text("fixedText", label);
		text("score", "").AddComponent<score>();
		return manager;
	}

	// A player: body with the pivot at the feet, under control or following with its agent.
	static GameObject player<THealth>(string name, Vector3 position, bool controlled) where THealth : MonoBehaviour, new() {
		GameObject body = new GameObject(name);
		body.tag = "Player";
		body.transform.position = position;
		// The box spans y 0 to 2 above the pivot, so the position is at the feet.
		box(body, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		// Exactly one of the controller and the agent is enabled, and the host marks the player
		// whose agent is off with *.
		body.AddComponent<CharacterController>().enabled = controlled;
		body.AddComponent<NavMeshAgent>().enabled = !controlled;
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		body.AddComponent<player_inactive_Movement>();
		body.AddComponent<THealth>();
		// The camera sits 3 up and 4 behind, and it is on only for the controlled player.
		child("Camera", new Vector3(0, 3, -4), body).AddComponent<Camera>().enabled = controlled;
		return body;
	}

	// A gun inside the body, wired to its shot, and its muzzle just in front of the body (far
	// enough that a shot fired on the diagonal doesn't start inside the body's box), below the
	// line of aim so that shots don't stand in the way of rays; players' shots fly higher than
	// enemies' so that the two don't meet head on.
	static T gun<T>(GameObject owner, GameObject shot) where T : MonoBehaviour, new() {
		GameObject gun = child("gun", new Vector3(0, 1.2f, 0.3f), owner);
		T script = gun.AddComponent<T>();
		gun.AddComponent<Light>();
		gun.AddComponent<ParticleSystem>();
		// A script with a public healPos field counts as a healer and gets healPos and healPrefab;
		// any other script gets bulletPos and bulletPrefab, and set needs those fields to exist.
		string kind = typeof(T).GetField("healPos") != null ? "heal" : "bullet";
		// The muzzle ends at (0, 1.0, 0.9) in a player's body and at (0, 0.8, 0.9) in an enemy's.
		// A z of 0.9 clears the box's half-depth of 0.5 even at 45°, where the box reaches about
		// 0.71.
		float below = owner.tag == "Player" ? 0.2f : 0.4f;
		set(script, kind + "Pos", child(kind + "Pos", new Vector3(0, -below, 0.6f), gun).transform);
		set(script, kind + "Prefab", shot);
		return script;
	}

	/// <summary>
	/// The health bar floats at y 2.5, above the 2-high body, and its script gets the bar's own
	/// object as visualHealth; only the healer's gun fires healBeam.
	/// </summary>
	static GameObject enemy<TScript, TBar, TGun>(string name)
		where TScript : MonoBehaviour, new() where TBar : MonoBehaviour, new() where TGun : MonoBehaviour, new() {
		GameObject body = enemyBody<TScript>(name);
		GameObject bar = child("healthBar", new Vector3(0, 2.5f, 0), body);
		set(bar.AddComponent<TBar>(), "visualHealth", bar);
		bar.AddComponent<Image>();
		gun<TGun>(body, name == "enemyHealer" ? healBeam : enemyBullet);
		return body;
	}

	static GameObject enemyBody<TScript>(string name) where TScript : MonoBehaviour, new() {
		GameObject body = Engine.Prefab(name);
		body.tag = "enemy";
		box(body, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		body.AddComponent<NavMeshAgent>();
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		body.AddComponent<TScript>();
		return body;
	}

	/// <summary>
	/// The tag is the prefab's own name, playerBullet or enemyBullet.
	/// </summary>
	static GameObject bullet<T>(string tag) where T : MonoBehaviour, new() {
		GameObject shot = Engine.Prefab(tag);
		shot.tag = tag;
		box(shot, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f));
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<ParticleSystem>();
		shot.AddComponent<Halo>();
		shot.AddComponent<T>();
		return shot;
	}

	// Wave n: its start trigger, then five spawn points facing back at the players, then its end
	// trigger.
	static void wave<T>(int n, GameObject[] squad) where T : MonoBehaviour, new() {
		// For n=3 this gives z=80: the triggers sit at 80 and 105, and the general spawns at (0,
		// 95).
		float z = 10 + 35 * (n - 1);
		string[] roles = { "enemyGeneral", "enemyLieutenant", "enemyHealer", "enemyGuardOne", "enemyGuardTwo" };
		// Offsets of x, and of z from the start trigger, one row per role in the order of roles.
		float[,] spots = { { 0, 15 }, { -3, 17 }, { 0, 20 }, { 3, 17 }, { -6, 16 } };
		GameObject[] triggers = { trigger("Wave" + n + "TriggerStart", z), trigger("Wave" + n + "TriggerEnd", z + 25) };
		GameObject[] points = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			points[i] = spot("wave" + n + roles[i] + "Spawn", spots[i, 0], z + spots[i, 1]);
		}
		// The spawn effect sits at the general's point.
		particles("enemySpawnWave" + n, points[0].transform.position);
		// Both triggers get the same script type with the same ten fields; a field missing from T
		// makes set throw.
		foreach (GameObject t in triggers) {
			T script = t.AddComponent<T>();
			for (int i = 0; i < 5; i++) {
				set(script, roles[i] + "SpPoint", points[i]);
				set(script, roles[i] + "Pref", squad[i]);
			}
		}
	}

	static GameObject spot(string name, float x, float z) {
		GameObject point = new GameObject(name);
		point.transform.position = new Vector3(x, 0, z);
		// Turned 180° about y, so anything placed here faces -z, back toward where the players
		// start.
		point.transform.rotation = Quaternion.Euler(0, 180, 0);
		return point;
	}

	static GameObject trigger(string name, float z) {
		GameObject t = new GameObject(name);
		t.transform.position = new Vector3(0, 0, z);
		// 20 wide, 4 high and 1 deep, with its bottom at y 0; box returns the collider so that
		// isTrigger can be set.
		box(t, new Vector3(0, 2, 0), new Vector3(20, 4, 1)).isTrigger = true;
		return t;
	}

	static GameObject door(string name, float x, float z) {
		GameObject d = new GameObject(name);
		d.tag = "wall";
		d.transform.position = new Vector3(x, 0, z);
		box(d, new Vector3(0, 2, 0), new Vector3(10, 4, 1));
		d.AddComponent<MeshRenderer>();
		return d;
	}

	static void particles(string name, Vector3 position) {
		GameObject p = new GameObject(name);
		p.transform.position = position;
		p.AddComponent<ParticleSystem>();
	}

	static GameObject text(string name, string value) {
		GameObject t = new GameObject(name);
		t.AddComponent<Text>().text = value;
		return t;
	}

	static Transform panel(string name, Transform parent, params (string, Action)[] actions) {
		GameObject p = child(name, Vector3.zero, parent.gameObject);
		foreach ((string label, Action action) in actions) {
			button(label, p.transform, action);
		}
		return p.transform;
	}

	static void button(string name, Transform parent, Action action) {
		GameObject b = new GameObject(name);
		b.transform.parent = parent;
		// Keying by object lets buttons share a name; the host lists them by path but clicks the
		// first shown one that has the name.
		buttons[b] = action;
	}

	static GameObject child(string name, Vector3 localPosition, GameObject parent) {
		GameObject c = new GameObject(name);
		c.transform.parent = parent.transform;
		// Set after the parent, so the position is taken relative to it.
		c.transform.localPosition = localPosition;
		return c;
	}

	// Sets a script's field by name, as the editor's inspector does.
	static void set(object script, string field, object value) {
		// GetField finds only public fields: a missing name gives null, so SetValue throws, and a
		// value of the wrong type throws too.
		script.GetType().GetField(field).SetValue(script, value);
	}

	static BoxCollider box(GameObject go, Vector3 center, Vector3 size) {
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.center = center;
		c.size = size;
		return c;
	}
}
