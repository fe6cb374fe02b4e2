/*
 * Plays the game's scenes through Program.Run text commands ("down", "up", "click", "wait") and
 * checks positions, velocities, saved prefs, UI labels and printed sound, ad and music lines. Load
 * clears saved prefs and static game state before each scene, so every test starts as a first run.
 * Until steps frames until a condition holds, and Printed captures console output. All tests share
 * one static world, so they run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;
using static UnityEngine.GameObject;

// The engine's stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	static string Text(string name){
		// Reads the displayed string of the named object's Text component, such as the coin and
		// life labels.
		return Find(name).GetComponent<Text>().text;
	}

	/// <summary>
	/// Loads a scene from a clean save, as on a first run, and starts it.
	/// </summary>
	static Motu Load(string scene){
		// Statics and prefs outlive a scene load, so anything a previous test changed is reset
		// here; pause and game over leave timeScale at 0.
		PlayerPrefs.DeleteAll();
		CheckPoint.checkPointLocation = Vector3.zero;
		LifeNumber.motuDead = LifeNumber.playDeadAni = false;
		Time.timeScale = 1;
		SceneManager.buildList = Scenes;
		SceneManager.LoadScene(scene);
		// Two frames run before Motu is looked up, which is also why Level1 tests begin with Motu
		// already in play.
		Run("wait 2");
		return UnityEngine.Object.FindObjectOfType<Motu>();
	}

	/// <summary>
	/// Runs frames until done holds, and counts them.
	/// </summary>
	static int Until(Func<bool> done){
		// The condition is first checked after one frame, so a condition that already holds still
		// returns 1.
		for(int frames = 1; frames <= 1000; frames++){
			Run("wait 1");
			if(done()){
				return frames;
			}
		}
		throw new Exception("not within 1000 frames");
	}

	static string Printed(Action action){
		// Only output written while the action runs is collected; the earlier writer is put back
		// afterwards.
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		action();
		Console.SetOut(console);
		return printed.ToString();
	}

	static void Near(double expected, double actual){
		// Allows 0.15 either way, so 2.0 passes for an expected 2.1 and 2.2 fails.
		Assert.InRange(actual, expected - 0.15, expected + 0.15);
	}

	[Fact]
	public void RunningRampsAndFlips(){
		Motu motu = Load("Level1");
		Run("down RightButton");
		Run("wait 10");
		float early = motu.motuBody.velocity.x;
		Run("wait 190");
		// Friction takes the same share of both speeds, so their ratio is the ramp's.
		Assert.InRange(motu.motuBody.velocity.x / early * 10 * motu.slowDownNum, motu.speedMove, motu.speedMove + motu.slowDownNum);
		// Facing right, Motu's x scale is 0.5 and the pointer's is 2; both change sign when Motu
		// turns.
		Assert.Equal(0.5f, motu.transform.localScale.x);
		Assert.Equal(2f, Find("Pointer").transform.localScale.x);
		Run("up RightButton");
		Run("down LeftButton");
		// One frame is enough to reverse the velocity and flip both scales.
		Run("wait 1");
		Assert.True(motu.motuBody.velocity.x < 0);
		Assert.Equal(-0.5f, motu.transform.localScale.x);
		Assert.Equal(-2f, Find("Pointer").transform.localScale.x);
	}

	[Fact]
	public void JumpWaitsForTheGround(){
		Motu motu = Load("Level1");
		Run("down JumpButton");
		Run("wait 5");
		Assert.True(motu.transform.position.y > 1.5f);
		Run("up JumpButton");
		// Pressing jump while falling must not start a new jump, so the next rise begins near the
		// ground, below 1.3.
		Until(() => motu.motuBody.velocity.y < 0);
		Run("down JumpButton");
		Until(() => motu.motuBody.velocity.y > 0);
		Assert.True(motu.transform.position.y < 1.3f);
		Run("up JumpButton");
		Until(() => motu.motuBody.velocity.y < 0);
		Run("down JumpButton");
		// Pressed and released with no frame between, and while falling; after 100 frames Motu
		// rests at ground height 1.
		Run("up JumpButton");
		Run("wait 100");
		Assert.Equal(1f, motu.transform.position.y, 2);
	}

	[Fact]
	public void CameraFollowsWithinTheBoundaries(){
		Motu motu = Load("Level1");
		Run("wait 100");
		Transform camera = Find("Camera").transform;
		// Motu stands left of the limit, the left boundary's x plus 8.5.
		Near(Find("BoundryLeft").transform.position.x + 8.5f, camera.position.x);
		Run("down RightButton");
		Run("wait 150");
		Run("up RightButton");
		Run("wait 100");
		// Once Motu stops, the camera settles on it within the 0.15 tolerance on both axes.
		Near(motu.transform.position.x, camera.position.x);
		Near(motu.transform.position.y, camera.position.y);
	}

	[Fact]
	public void PointerTurnsTowardTheDoor(){
		Load("Level1");
		Run("wait 100");
		Transform pointer = Find("Pointer").transform;
		Vector3 door = Find("Door").transform.position;
		// Atan2 gives the angle from the pointer to the door in radians; Rad2Deg turns it into
		// degrees to match Angle.
		Near(Math.Atan2(door.y - pointer.position.y, door.x - pointer.position.x) * Mathf.Rad2Deg, Angle(pointer));
	}

	[Fact]
	public void CoinIsCountedSavedAndRemoved(){
		Load("Level1");
		GameObject coin = Find("Coin");
		Run("down RightButton");
		Until(() => PlayerPrefsManager.GetTotalCoins() == 1);
		Run("up RightButton");
		Assert.Equal("1", Text("CoinsLabel"));
		// The coin object still exists 28 frames after it is counted and is gone on the next
		// frame; a destroyed Unity object tests false.
		Run("wait 28");
		Assert.True(coin);
		Run("wait 1");
		Assert.False(coin);
		Assert.Equal(1, PlayerPrefsManager.GetTotalCoins());
	}

	[Fact]
	public void HeartGivesALife(){
		Load("Level1");
		Run("down RightButton");
		Until(() => LifeNumber.lifeNumber == 4);
		// The label shows the new count one frame after the count changes.
		Run("wait 1");
		Assert.Equal("4", Text("Life"));
	}

	[Fact]
	public void FallCostsOneLifeAndRespawns(){
		Motu motu = Load("Level1");
		Run("down LeftButton");
		// Walking left off the level costs one of the three starting lives.
		Until(() => LifeNumber.lifeNumber == 2);
		Run("up LeftButton");
		Assert.False(motu.gameObject.activeSelf);
		Assert.NotNull(Find("Explode(Clone)"));
		// The death frame counts as the first of 50.
		Run("wait 47");
		Assert.False(motu.gameObject.activeSelf);
		Run("wait 1");
		Assert.True(motu.gameObject.activeSelf);
		Near(CheckPoint.checkPointLocation.x, motu.transform.position.x);
		Near(CheckPoint.checkPointLocation.y, motu.transform.position.y);
		Assert.Null(Find("Explode(Clone)"));
		Run("wait 10");
		// Ten frames after respawning the count is still 2, so respawning takes no further life.
		Assert.Equal(2, LifeNumber.lifeNumber);
	}

	[Fact]
	public void CheckPointMovesTheRespawn(){
		Load("Level1");
		Run("down RightButton");
		// No assert is needed, because Until throws if the checkpoint is not reached within 1000
		// frames.
		Until(() => CheckPoint.checkPointLocation == Find("CheckPoint").transform.position);
	}

	[Fact]
	public void TurretFiresWhileMotuIsInItsArea(){
		Motu motu = Load("Level1");
		Run("down RightButton");
		// Past x 23 Motu is inside the turret's area.
		Until(() => motu.transform.position.x > 23);
		Run("up RightButton");
		int lives = LifeNumber.lifeNumber;
		Assert.Contains("sound: bulletClip", Printed(() => Until(() => LifeNumber.lifeNumber == lives - 1)));
		// Motu, hit, leaves the area and respawns at the checkpoint outside it.
		Assert.DoesNotContain("bulletClip", Printed(() => Run("wait 300")));
		Assert.Equal(lives - 1, LifeNumber.lifeNumber);
	}

	[Fact]
	public void EnemyTriggerPlaysItsAnimation(){
		Load("Level1");
		Animator enemy = Find("Enemy").GetComponent<Animator>();
		Assert.False(enemy.GetBool("enemy"));
		Run("down RightButton");
		Until(() => enemy.GetBool("enemy"));
	}

	[Fact]
	public void InvisibleBrickIsDestroyedAtTheBoundary(){
		Load("Level1");
		GameObject brick = Find("InvisibleBrick");
		Run("wait 100");
		Assert.False(brick);
	}

	[Fact]
	public void AdShowsAfterSixAttempts(){
		Load("Level1");
		// With five attempts saved, the death below makes the sixth, which shows the ad and sets
		// the count back to 0.
		PlayerPrefsManager.SetAttemptNum(5);
		string printed = Printed(() => {
			Run("down LeftButton");
			Until(() => LifeNumber.lifeNumber == 2);
			Run("wait 1");
		});
		Assert.Contains("ad: shown", printed);
		Assert.Equal(0, PlayerPrefsManager.GetAttemptNum());
	}

	static void LoseLastLife(){
		Run("down LeftButton");
		Until(() => LifeNumber.lifeNumber == 0);
		Run("up LeftButton");
		// The game over panel counts as shown once PlayBtn exists.
		Until(() => Find("PlayBtn") != null);
		Run("wait 1");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void GameOverOffersContinueRestartAndMenu(){
		Motu motu = Load("Level1");
		PlayerPrefsManager.SetCoins(12);
		LifeNumber.lifeNumber = 1;
		LoseLastLife();
		Assert.False(motu.gameObject.activeSelf);
		Run("click ResumeAgainBtn");
		Run("wait 40");
		// Continuing takes 10 of the 12 coins and gives back one life.
		Assert.Equal(2, PlayerPrefsManager.GetTotalCoins());
		Assert.Equal(1, LifeNumber.lifeNumber);
		Assert.True(motu.gameObject.activeSelf);
		Assert.Null(Find("ResumeAgainBtn"));

		LoseLastLife();
		Run("click PlayBtn");
		Run("wait 41");
		// Restart reloads the level, so a new Motu is found and the label shows 3 lives.
		Assert.NotSame(motu, UnityEngine.Object.FindObjectOfType<Motu>());
		Assert.Equal("3", Text("Life"));

		LifeNumber.lifeNumber = 1;
		LoseLastLife();
		Run("click MenuBtn");
		// Run's reply starts with the active scene's name, here the menu scene.
		Assert.StartsWith("Start", Run("wait 40"));
	}

	[Fact]
	public void PauseAndResume(){
		Load("Level1");
		Run("click PauseBtn");
		Assert.EndsWith("music stopped", Run("wait 1"));
		Assert.Equal(0f, Time.timeScale);
		// Find sees only active objects, so Motu is hidden while paused.
		Assert.Null(Find("Motu"));
		Run("click ResumeBtn");
		Assert.EndsWith("music playing", Run("wait 40"));
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("Motu"));
		Assert.Null(Find("ResumeBtn"));
	}

	[Fact]
	public void DoorUnlocksAndNextLoadsLevel2(){
		Load("Level1");
		Run("down RightButton");
		Until(() => Find("NextBtn") != null);
		Assert.Equal(1, PlayerPrefs.GetInt("level_unlocked_2", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("zone_unlocked_2", 0));
		Run("click NextBtn");
		Run("wait 42");
		Motu motu = UnityEngine.Object.FindObjectOfType<Motu>();
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
		// Level2 puts Motu at x 8, and its checkpoint starts at that spawn point.
		Assert.Equal(8f, motu.transform.position.x);
		Assert.Equal(motu.transform.position, CheckPoint.checkPointLocation);
	}

	[Fact]
	public void MenuButtonLoadsLevel1(){
		Load("Start");
		Assert.StartsWith("Level1", Run("click Level1Button"));
	}

	[Fact]
	public void CommandsItCannotReadGetAnError(){
		Load("Level1");
		// An unknown verb, a wait count that is not a number and "down" on an object that is not a
		// button each get an error reply.
		Assert.StartsWith("error", Run("jump"));
		Assert.StartsWith("error", Run("wait soon"));
		Assert.StartsWith("error", Run("down Motu"));
		Assert.StartsWith("no active object", Run("show Nobody"));
		// After the errors Run still works, and Level1 is still the active scene.
		Assert.StartsWith("Level1", Run("wait 1"));
	}
}
