/*
 * Drives the gameplay scene through Play, which resets the shared host world, loads a level and
 * then feeds it text commands such as aims, UI button presses and waits. Results are checked
 * through scene lookups, reflected fields and counts of the lines the game printed. Play keeps
 * every printed line, so each Count is cumulative over the whole test: a rising count means new
 * events, not current state. Many waits are picked to land just before and just after a timed
 * effect, so a pair of assertions brackets that delay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests {
	/// <summary>
	/// Clears soldiers one head shot at a time and returns the same Play for chaining; the 1.2
	/// second pause outlasts the roughly one second after which a head-shot soldier is removed (see
	/// the head-shot test).
	/// </summary>
	static Play KillSoldiers(Play p, int count) {
		for (int i = 0; i < count; i++) {
			p.Shoot("Head").Do("wait 1.2");
		}
		return p;
	}

	[Fact]
	public void LevelOnePlacesThePlayerAndSendsTwoWavesOfThreeSoldiersThenCompletesTheStage() {
		Play p = new Play(1);
		// Level 1 puts the player at x = 100, while level 2 puts it at x = 200 (stage complete
		// test).
		Assert.Equal(100f, GameObject.Find("Player").transform.position.x);
		Assert.Equal(3, p.Count("shown: Enemy(Clone)"));
		KillSoldiers(p, 3);
		// The count is cumulative, so 6 means the first three soldiers were joined by a second
		// wave of three.
		Assert.Equal(6, p.Count("shown: Enemy(Clone)"));
		Assert.Equal(0, p.Count("shown: MoveToNextStage"));
		KillSoldiers(p, 3);
		// Still 6 after the second wave dies: there is no third wave, only the stage-complete
		// popup.
		Assert.Equal(6, p.Count("shown: Enemy(Clone)"));
		Assert.Equal(1, p.Count("shown: MoveToNextStage(Clone)"));
	}

	[Fact]
	public void AStageWithAllThreeKindsWaitsForTheWholeWaveAndCompletesOnlyAtItsTotal() {
		// Gun_4 is the rocket, so one hit kills a tank or a helicopter.
		Play p = new Play(5).Do("GamePlayUI Gun_4");
		// The "Enemy(" prefix also matches "Enemy(Clone)"; level 5 starts with 3 soldiers, 1 tank
		// and 1 helicopter.
		Assert.Equal(new[] { 3, 1, 1 }, new[] { p.Count("shown: Enemy("), p.Count("shown: Tank("), p.Count("shown: Helicopter(") });
		KillSoldiers(p.Shoot("Tank"), 3);
		// Tank and soldiers are dead but the helicopter lives, so no new wave has appeared yet.
		Assert.Equal(3, p.Count("shown: Enemy("));
		p.Shoot("Helicopter").Do("wait 1.1");
		// Second wave is 3 soldiers and 1 tank, with no new helicopter.
		Assert.Equal(new[] { 6, 2, 1 }, new[] { p.Count("shown: Enemy("), p.Count("shown: Tank("), p.Count("shown: Helicopter(") });
		KillSoldiers(p, 3);
		// All six soldiers are dead, but the second tank keeps the stage from completing.
		Assert.Equal(0, p.Count("shown: MoveToNextStage"));
		p.Shoot("Tank").Do("wait 1.1");
		Assert.Equal(1, p.Count("shown: MoveToNextStage(Clone)"));
		Assert.Equal(new[] { 6, 2, 1 }, new[] { p.Count("shown: Enemy("), p.Count("shown: Tank("), p.Count("shown: Helicopter(") });
	}

	[Fact]
	public void SoldiersRunAtThePlayerStopTenUnitsAwayAndFireWithBloodAndSound() {
		Play p = new Play(1);
		bool flashed = false;
		// The flash is checked on every step because muzzle flashes hide themselves within a tenth
		// of a second.
		for (int i = 0; i < 640; i++) {
			Host.Step();
			flashed |= Host.Objects.Any(g => g.name == "MuzzleFlash" && g.transform.parent.gameObject.name == "Enemy(Clone)");
		}
		Assert.True(flashed);
		Vector3 player = GameObject.Find("Player").transform.position;
		Assert.All(Host.Objects.Where(g => g.name == "Enemy(Clone)"), g => Assert.InRange(Vector3.Distance(g.transform.position, player), 9.8f, 10f));
		int shots = p.Count("blends in Fire_standing");
		// Each shot logs its firing animation, a blood splatter and a damage sound, so the three
		// counts must match.
		Assert.InRange(shots, 3, 6);
		Assert.Equal(shots, p.Count("shown: PlayerBloodSplatter(Clone)"));
		Assert.Equal(shots, p.Count("sound: playerDamage"));
		// Each hit takes 2 points, so health stays even, and at least one hit has landed.
		Assert.True(Play.UI.playerHealth < 100 && Play.UI.playerHealth % 2 == 0);
		int damage = p.Count("sound: playerDamage");
		// ToList snapshots the bodies so the loop does not enumerate Host.Objects while the fire
		// commands run.
		foreach (GameObject body in Host.Objects.Where(g => g.name == "Body").ToList()) {
			Camera.main.transform.LookAt(body.transform);
			p.Do("GamePlayUI FireBtn");
		}
		p.Do("wait 3.1");
		// No new damage sound once every soldier is dead.
		Assert.Equal(damage, p.Count("sound: playerDamage"));
	}

	[Fact]
	public void DamageToThePlayerTakesTwoPointsAtMostOnceInFourSeconds() {
		// The second call is inside the cooldown of the first, so only one 2 point hit lands.
		Play p = new Play(1).Do("GamePlayManager DamageToPlayer", "GamePlayManager DamageToPlayer", "wait 3.9");
		Assert.Equal(98f, Play.UI.playerHealth);
		// The slider shows health / 100, so 98 becomes 0.98.
		Assert.Equal(0.98f, Play.Get<UISlider>("HealthSlider").value);
		// The splatter appears for both calls, even the one that took no health.
		Assert.Equal(2, p.Count("shown: PlayerBloodSplatter(Clone)"));
		// About 3.95 seconds after the first hit, still blocked.
		p.Do("GamePlayManager DamageToPlayer", "wait 0.05");
		Assert.Equal(98f, Play.UI.playerHealth);
		// About 4.1 seconds after the first hit the cooldown has passed: 98 - 2 = 96.
		p.Do("wait 0.1", "GamePlayManager DamageToPlayer", "wait 0.05");
		Assert.Equal(96f, Play.UI.playerHealth);
	}

	[Fact]
	public void ABodyHitOrAHeadShotKillsOnceWithItsOwnFallAndOneBanner() {
		// The second body shot must not count a second death.
		Play p = new Play(1).Shoot("Body").Shoot("Body");
		Assert.Equal(1, Play.Manager.enemyDied);
		Assert.Equal(2, p.Count("plays Daying_on_belt"));
		// A body-shot soldier is gone 3.2 seconds later.
		p.Do("wait 3.2");
		Assert.Equal(1, p.Count("removed: Enemy(Clone)"));
		p.Shoot("Head");
		// Index 1 picks the second remaining head, so this shot kills a different soldier.
		Camera.main.transform.LookAt(Host.Objects.Where(g => g.name == "Head").ElementAt(1).transform);
		p.Do("GamePlayUI FireBtn", "wait 0.15");
		Assert.Equal(3, Play.Manager.enemyDied);
		Assert.Equal(2, p.Count("plays Daying_on_back"));
		Assert.Equal(1, p.Count("shown: HeadShot(Clone)"));
		p.Do("wait 1");
		// Head-shot soldiers are removed about a second after they fall, far sooner than body-shot
		// ones.
		Assert.Equal(3, p.Count("removed: Enemy(Clone)"));
	}

	[Fact]
	public void TheRocketDestroysTanksAndHelicoptersAtOnceCountedOnceAndRemovedAfterASecond() {
		Play p = new Play(5).Do("GamePlayUI Gun_4", "wait 0.1");
		Transform helicopter = GameObject.Find("Helicopter(Clone)").transform;
		Vector3 player = GameObject.Find("Player").transform.position;
		// Projecting forward by the player distance lands within 0.01 of the player, so the
		// helicopter faces the player.
		Assert.True(Vector3.Distance(helicopter.position + helicopter.forward * Vector3.Distance(player, helicopter.position), player) < 0.01f);
		// Two hits on each vehicle still count each death once.
		p.Shoot("Tank").Shoot("Tank").Shoot("Helicopter").Shoot("Helicopter").Do("wait 0.9");
		Assert.Equal(1, Play.Manager.tanksDied);
		Assert.Equal(1, Play.Manager.heliDied);
		// Still present at 0.9 seconds and gone at 1.1, so removal comes about a second after the
		// kill.
		Assert.NotNull(GameObject.Find("Tank(Clone)"));
		p.Do("wait 0.2");
		Assert.Null(GameObject.Find("Tank(Clone)"));
		Assert.Null(GameObject.Find("Helicopter(Clone)"));
	}

	[Fact]
	public void GunsOneToThreeTakeOnePointAHit() {
		// Gun_2 takes 1 point a hit, so the tank dies on the 100th hit.
		Play p = new Play(5).Do("GamePlayUI Gun_2");
		for (int i = 0; i < 99; i++) {
			p.Shoot("Tank");
		}
		Assert.Equal(0, Play.Manager.tanksDied);
		p.Shoot("Tank");
		Assert.Equal(1, Play.Manager.tanksDied);
	}

	[Fact]
	public void WeaponButtonsSwitchGunSpritesAndZoomWhileFireShootsUnderTheCrosshair() {
		Play p = new Play(1).Do("GamePlayUI Gun_3");
		// Only the selected gun's button uses its selector sprite; the others keep their plain
		// sprites.
		Assert.Equal(new[] { "ak47", "pistal", "m-gun-selector", "rocket" }, new[] { 1, 2, 3, 4 }.Select(i => Play.Get<UISprite>("Gun_" + i).spriteName));
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedGun"));
		Assert.Equal("30 / 90", Play.Get<UILabel>("Ammo").text);
		p.Do("GamePlayUI FireBtn");
		Assert.Equal(1, p.Count("gun: Gun3 fires"));
		// The minigun barrel tween runs only while fire is held.
		Assert.True(Play.Get<TweenRotation>("minigun_part1").enabled);
		p.Do("GamePlayUI ShootBtnReleased");
		Assert.False(Play.Get<TweenRotation>("minigun_part1").enabled);
		p.Do("GamePlayUI ZoomBtn");
		// Gun 3 has no zoom, so a notice appears and the zoom overlay stays hidden.
		Assert.NotNull(GameObject.Find("ZoomNotAvailable(Clone)"));
		Assert.Null(GameObject.Find("Zoom"));
		p.Do("GamePlayUI Gun_1", "GamePlayUI ZoomBtn");
		// Gun 1 zoom replaces the aim overlay with the zoom overlay.
		Assert.NotNull(GameObject.Find("Zoom"));
		Assert.Null(GameObject.Find("Aim"));
		Assert.True(Object.FindObjectOfType<GunHanddle>().CurrentGun.Zooming);
		// Key F fires the zoomed gun at the aimed head.
		p.Do("aim Head", "key F");
		Assert.Equal(1, p.Count("gun: Gun1 fires"));
		Assert.Equal(1, Play.Manager.enemyDied);
	}

	[Fact]
	public void GameOverComesOnlyBelowZeroHealthWithItsSound() {
		Play p = new Play(1);
		// Sets the private health field by reflection, with no damage effects.
		Play.SetHealth(0);
		p.Do("wait 0.1");
		Assert.Equal(0f, Play.Get<UISlider>("HealthSlider").value);
		// Health of exactly 0 does not end the game.
		Assert.Equal(0, p.Count("shown: GameOver"));
		p.Do("GamePlayManager DamageToPlayer", "wait 0.5");
		Assert.Equal(1, p.Count("shown: GameOver(Clone)"));
		Assert.Equal(1, p.Count("sound: gameOver"));
	}

	[Fact]
	public void PauseShowsItsMenuAfterADelayAndResumeReplayAndHomeDoTheirPart() {
		// The pause menu is not yet shown 0.7 seconds after the pause button.
		Play p = new Play(1).Do("GamePlayUI PauseBtn", "wait 0.7");
		Assert.True(GamePlayUI.isGamePaused);
		Assert.Null(GameObject.Find("PauseMenu(Clone)"));
		// The menu appears between 0.7 and 0.9 seconds; after Resume it is gone and play resumes.
		p.Do("wait 0.2", "PauseMenu ResumeButtonPressed", "wait 0.9");
		Assert.False(GamePlayUI.isGamePaused);
		Assert.Null(GameObject.Find("PauseMenu(Clone)"));
		p.Do("GamePlayUI PauseBtn", "wait 0.9", "PauseMenu ReplayButtonPressed");
		Assert.NotNull(GameObject.Find("LoadingScreen(Clone)"));
		p.Do("wait 0.2");
		// Two loads: the one from Play(1) and the replay.
		Assert.Equal(2, p.Count("scene loaded: GamePlay"));
		p.Do("wait 0.1", "GamePlayUI PauseBtn", "wait 0.9", "PauseMenu HomeButtonPressed", "wait 0.2");
		// Home loads scene index 0, the menu.
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void StageCompleteShowsButtonsAfterTheTextAndNextRestartAndHomeLoadTheirLevel() {
		Play p = new Play(1).Do("GamePlayUI GenerateStageCompletedPopUp", "wait 0.05");
		Assert.Equal(1, p.Count("sound: missionComplete"));
		// The buttons appear between 0.75 and 0.85 seconds after the typing ends.
		p.Do("MoveToNextStage OnTypingFinished", "wait 0.75");
		Assert.Null(GameObject.Find("Next"));
		p.Do("wait 0.1");
		Assert.All(new[] { "Next", "Restart", "Home" }, b => Assert.NotNull(GameObject.Find(b)));
		p.Do("MoveToNextStage MoveToNextCheckPointBtn", "wait 0.35");
		// Next raises SelectedLevels from 1 to 2 and restarts play at the level 2 position.
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevels"));
		Assert.Equal(200f, GameObject.Find("Player").transform.position.x);
		p.Do("GamePlayUI GenerateStageCompletedPopUp", "wait 0.05", "MoveToNextStage RestartTheGame", "wait 0.35");
		// Restart replays level 2 without advancing; this is the third GamePlay load.
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevels"));
		Assert.Equal(3, p.Count("scene loaded: GamePlay"));
		p.Do("GamePlayUI GenerateStageCompletedPopUp", "wait 0.05", "MoveToNextStage HomeButtonPressed", "wait 0.35");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MuzzleFlashesShowPerGunAndHideThemselvesAndSpawnPointsDrawTheirGizmo() {
		Play p = new Play(1).Do("GamePlayUI FireBtn", "wait 0.03");
		GameObject muzzle = Object.FindObjectOfType<ShowMuzzleEffect>()._refMuzzle;
		Assert.True(muzzle.activeSelf);
		p.Do("wait 0.06");
		// Visible at 0.03 seconds, hidden by 0.09.
		Assert.False(muzzle.activeSelf);
		p.Do("SoldierPoint OnDrawGizmosSelected");
		// The selected spawn point draws a half-transparent red unit cube at its position.
		Assert.Contains("gizmo: cube at (100.0, 0.0, 30.0) size (1.0, 1.0, 1.0) RGBA(1, 0, 0, 0.5)", p.lines);
	}
}
