// The host's part that the editor's scenes and prefabs play in the game: the Menu and GamePlay
// scenes and the prefabs, made of the game's own scripts, with every inspector field and tag that
// the scripts read. Art is left blank.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Nothing here runs by itself: Register fills the host's prefab and scene tables, and each build
/// below runs later, inside the host's Build, so the objects it makes wake together when it ends.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Call once before Application.LoadLevel. Menu is registered first and GamePlay second, so
	/// they are scenes 0 and 1, the numbers that LoadLevel(int) takes.
	/// </summary>
	public static void Register() {
		Host.Prefab("MainMenu", MainMenu);
		Host.Prefab("LevelSelection", LevelSelection);
		Host.Prefab("settingsMenu", Settings);
		Host.Prefab("ExitMenu", g => g.AddComponent<ExitMenuUI>());
		Host.Prefab("PauseMenu", g => { g.tag = "PauseMenu"; g.AddComponent<CommanScripts>(); });
		Host.Prefab("GameOver", g => g.AddComponent<CommanScripts>());
		// btns holds Next, Restart and Home in that order, each made inactive, so their components
		// do not wake with the copy.
		Host.Prefab("MoveToNextStage", g => g.AddComponent<MoveToNextCheckPoint>().btns = new[] { "Next", "Restart", "Home" }.Select(b => Child(b, g, false)).ToArray());
		Host.Prefab("HeadShot", g => Child("hstxt", g));
		Host.Prefab("PlayerBloodSplatter", g => g.AddComponent<PlayerDamageSound>());
		// An empty build still registers the name, so Resources.Load finds it and a copy is a bare
		// object named after it with (Clone).
		foreach (string blank in new[] { "LoadingScreen", "LevelLocked", "ZoomNotAvailable" }) {
			Host.Prefab(blank, g => { });
		}
		// The three prefab objects are kept for GamePlay's manager. The vehicles' collider radii,
		// 2 and 3, set how wide a target each one is for Physics.Raycast.
		GameObject enemy = Host.Prefab("Enemy", Enemy), tank = Host.Prefab("Tank", g => Vehicle(g, "Tank", 2));
		GameObject helicopter = Host.Prefab("Helicopter", g => { Vehicle(g, "Helicopter", 3); g.AddComponent<RotateToPlayer>(); });
		Host.Scene("Menu", Menu);
		Host.Scene("GamePlay", () => GamePlay(enemy, tank, helicopter));
	}

	static void Menu() {
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameObject sound = new GameObject("SoundManager");
		SoundManager manager = sound.AddComponent<SoundManager>();
		manager._refSoundManger = sound.AddComponent<AudioSource>();
		// Each public AudioClip field of SoundManager gets a clip named after the field, so a
		// played sound prints that field's name.
		foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			clip.SetValue(manager, new AudioClip { name = clip.Name });
		}
		Services();
		new GameObject("Share").AddComponent<Share>();
		// MainMenu is built in place, not copied from its prefab, so its object is named MainMenu
		// without (Clone).
		MainMenu(Child("MainMenu", UIRoot()));
	}

	static void GamePlay(GameObject enemy, GameObject tank, GameObject helicopter) {
		GameObject player = new GameObject("Player") { tag = "Player" };
		GameObject camera = Child("Main Camera", player);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 1.6f, 0);
		Camera mainCamera = camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Guns(camera);
		GameObject ngui = new GameObject("NGUI Camera");
		ngui.AddComponent<Camera>();

		GameObject hud = Child("GamePlayUI", UIRoot());
		GamePlayUI ui = hud.AddComponent<GamePlayUI>();
		ui.ngui_Cam = ngui;
		ui._mainCam = mainCamera;
		// The fields gun_1 to gun_4 and their labels are found by name through Set, so renaming
		// one in GamePlayUI needs the same change here.
		for (int i = 1; i <= 4; i++) {
			GameObject button = Child("Gun_" + i, hud);
			Set(ui, "gun_" + i, button.AddComponent<UISprite>());
			Set(ui, "gun_" + i + "_lbl", Child("Ammo", button).AddComponent<UILabel>());
			Set(ui, "gun_" + i + "_remaining_lbl", Child("Remaining", button).AddComponent<UILabel>());
		}
		ui.playerHealthSlider = Child("HealthSlider", hud).AddComponent<UISlider>();
		ui.zoom = Child("Zoom", hud, false);
		ui._refAim = Child("Aim", hud);

		GamePlayManager manager = new GameObject("GamePlayManager") { tag = "GamePlayManager" }.AddComponent<GamePlayManager>();
		manager.playerPrefab = manager._fpsMain = player;
		manager._refFPSController = player.AddComponent<FPSController>();
		manager.enemyPrefab = enemy;
		manager.tanksPrefab = tank;
		manager.helicopterPrefab = helicopter;
		// There are eleven points, one for each level index from 0 to 10. Point puts level n at
		// (n*100, 0, 0), so level 3's point is at (300, 0, 0) and index 0's is at the origin.
		manager._playerTransPos = Enumerable.Range(0, 11).Select(level => Point("PlayerPoint", level, 0, 0, 0)).ToArray();
		// Around each stage's player point: soldiers 30 units out all round, tanks 40 out on one
		// side, helicopters 40 out and 15 up on another.
		for (int stage = 1; stage <= 10; stage++) {
			Set(manager, "stage_" + stage + "_enemies", Points(stage, "SoldierPoint", 12, 30, 0, 0, 30));
			Set(manager, "stage_" + stage + "_tanks", Points(stage, "TankPoint", 4, 40, 0, 195, 20));
			Set(manager, "stage_" + stage + "_helicopters", Points(stage, "HelicopterPoint", 4, 40, 15, 285, 20));
		}
		Services();
	}

	// The FPS kit's four guns; each shows its muzzle flash, and gun 3 has the spinning part.
	static void Guns(GameObject camera) {
		// Guns[i] is object Gun(i+1), and ShowMuzzleEffect sits on that same object. So
		// GunHanddle.Shoot's Gun<N>_MuzzleEffect message, with N = index + 1, reaches it.
		GunHanddle handle = Child("GunHanddle", camera).AddComponent<GunHanddle>();
		handle.Guns = new Gun[4];
		for (int i = 0; i < 4; i++) {
			GameObject gun = Child("Gun" + (i + 1), handle.gameObject);
			handle.Guns[i] = gun.AddComponent<Gun>();
			ShowMuzzleEffect effect = gun.AddComponent<ShowMuzzleEffect>();
			effect._refMuzzle = Child("MuzzleFlash", gun, false);
			effect._refMuzzle.AddComponent<SelfDisable>().timeD = 0.05f;
			if (i == 2) {
				effect._machineGun = Child("minigun_part1", gun).AddComponent<TweenRotation>();
				// The part starts disabled, and TweenRotation turns it only while enabled, so it
				// stays still until a script enables it.
				effect._machineGun.enabled = false;
			}
		}
	}

	static void MainMenu(GameObject g) {
		g.AddComponent<MainMenuUI>().btns = new[] { "Play", "Settings", "Exit", "RateUs", "MoreGames", "Share" }.Select(b => Child("Btn_" + b, g).AddComponent<UIPlayTween>()).ToArray();
	}

	// Slot 0 of both arrays is unused: level i has levelBtns[i] and levelLabels[i].
	static void LevelSelection(GameObject g) {
		LevelSelection selection = g.AddComponent<LevelSelection>();
		selection.levelBtns = new UIButton[11];
		selection.levelLabels = new UILabel[11];
		for (int i = 1; i <= 10; i++) {
			GameObject button = Child("Level_" + i, g);
			selection.levelBtns[i] = button.AddComponent<UIButton>();
			button.AddComponent<LevelIndexNumber>().levelNumber = i;
			selection.levelLabels[i] = Child("Label", button).AddComponent<UILabel>();
		}
	}

	static void Settings(GameObject g) {
		SettingsMenu menu = g.AddComponent<SettingsMenu>();
		menu.sound_slider = Slider("SoundSlider", g, "BtnPressed_Sound");
		menu.music_slider = Slider("MusicSlider", g, "BtnPressed_Music");
	}

	static UISlider Slider(string name, GameObject receiver, string function) {
		UISlider slider = Child(name, receiver).AddComponent<UISlider>();
		// The receiver is the menu's own object, so a change of value sends the function name to
		// SettingsMenu. Setting the value it already has sends nothing.
		slider.eventReceiver = receiver;
		slider.functionName = function;
		return slider;
	}

	static void Enemy(GameObject g) {
		g.AddComponent<Animation>();
		EnemyMovement movement = g.AddComponent<EnemyMovement>();
		movement.muzzleFlash = Child("MuzzleFlash", g, false);
		movement.muzzleFlash.AddComponent<SelfDisable>().timeD = 0.1f;
		// The head sphere spans heights 1.45 to 1.95 and the body 0.5 to 1.5. So a level ray at
		// height 1.7 meets only the head, and one at 1.47 meets both, where the nearer hit counts.
		Part(g, "Head", "EnemyHeadShot", 1.7f, 0.25f);
		Part(g, "Body", "EnemyBodyParts", 1, 0.5f);
	}

	static void Part(GameObject enemy, string name, string tag, float height, float radius) {
		GameObject part = Child(name, enemy);
		part.tag = tag;
		part.transform.localPosition = new Vector3(0, height, 0);
		part.AddComponent<SphereCollider>().radius = radius;
		part.AddComponent<EnemyDamageHandler>().enemyRoot = enemy;
	}

	static void Vehicle(GameObject g, string tag, float radius) {
		g.tag = tag;
		g.AddComponent<SphereCollider>().radius = radius;
		g.AddComponent<TankAndHeliDamage>()._refHeliAndTankManager = g.AddComponent<HeliAndTankManager>();
	}

	static void Services() {
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
		new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsImplement>();
	}

	static GameObject UIRoot() {
		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIRoot>();
		return root;
	}

	/// <summary>
	/// SetActive comes before any AddComponent, so an inactive child's components are not woken
	/// when the surrounding build ends.
	/// </summary>
	static GameObject Child(string name, GameObject parent, bool active = true) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	/// <summary>
	/// Angles are in degrees, from +z toward +x: x = r·sin and z = r·cos. Stage 1's first tank
	/// point, at 195° and radius 40, comes out near (89.6, 0, -38.6).
	/// </summary>
	static Transform[] Points(int stage, string name, int count, float radius, float height, float firstAngle, float step) {
		return Enumerable.Range(0, count).Select(i => (firstAngle + step * i) * MathF.PI / 180)
			.Select(a => Point(name, stage, radius * MathF.Sin(a), height, radius * MathF.Cos(a))).ToArray();
	}

	static Transform Point(string name, int stage, float x, float y, float z) {
		GameObject point = new GameObject(name);
		// Each stage's points sit around (stage*100, 0, 0), 100 units apart along x. The
		// DrawGizmosOnEditor component is what lets Game.Show leave them out.
		point.transform.position = new Vector3(stage * 100 + x, y, z);
		point.AddComponent<DrawGizmosOnEditor>();
		return point.transform;
	}

	/// <summary>
	/// field must be a public instance field of target's type. With no such name, GetField gives
	/// null and SetValue throws.
	/// </summary>
	static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }
}
