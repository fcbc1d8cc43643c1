/*
 * Drives Level1 and ChooseLevel through Example.Run's text commands and checks what the game
 * scripts do to wheels, sounds, cameras, UI and GameData. The constructor resets GameData, the ad
 * banner, the platform and the Display preference. It then loads Level1 and runs one 0.02 s frame,
 * so every test starts after Awake, Start and one Update. GameData, PlayerPrefs, Input and
 * Host.scene are static and shared, which is why the assembly turns off parallel tests. Do asserts
 * that each command answers ok, so a failing command stops the test at that step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class JobsTests {
	public JobsTests() {
		GameData.isOnBgm=GameData.isOnSound=true;
		GameData.currentLevel=1;
		GameData.isGameOver=GameData.isStop=MadserveAd.Instance().hasBanner=true;
		Application.platform=RuntimePlatform.WindowsEditor;
		PlayerPrefs.SetInt("Display", -1);
		Do("load Level1", "wait 0.02");
	}

	static void Do(params string[] commands) {
		foreach(var c in commands) Assert.Equal("ok", Example.Run(c));
	}
	static T Get<T>(string name) where T : Component => Example.Find(name).GetComponent<T>();
	static Car car => Get<Car>("Car");
	static bool Shown(string name) => Get<Renderer>(name).enabled;
	/// <summary>
	/// Lists the distinct brake torques of the four wheels, so a one-element array means all wheels
	/// agree.
	/// </summary>
	static float[] Brakes => new[] { car.wfl, car.wfr, car.wbl, car.wbr }.Select(w => w.brakeTorque).Distinct().ToArray();

	[Fact]
	public void LevelStart() {
		var main=Get<GameMain>("GameMain");
		Assert.Equal(-1, car.rigidbody.centerOfMass.y);
		Assert.Same(car.gameObject, main.godCamera.target);
		Assert.Equal(5, main.godCamera.changeValue);
		Assert.False(car.fistCamera.enabled || Shown("ViewPanel") || car.leftLight.enabled || car.rightLight.enabled);
		Assert.Equal(0.6f, main.spriteMid.color.a);
		// This is 60 seconds less the one 0.02 s frame already run.
		Assert.Equal(59.98f, GameData.gameTime, 3);
		Assert.Equal(new[] { 40, 30, 20 }, new[] { GameData.winGold, GameData.winGilver, GameData.winCopper });
		Assert.False(MadserveAd.Instance().hasBanner || GameData.isGameOver || GameData.isStop);
		Assert.Same(main.loadingPlayerPrefs, GameData.loadingPlayerPrefs);
		Assert.True(main.bgmSound.isPlaying && main.bgmSound.loop);
	}

	[Fact]
	public void GasAndReverse() {
		Do("press Up", "wait 1");
		Assert.Equal(new[] { 10f, 10f }, new[] { car.wfl.motorTorque, car.wfr.motorTorque });
		Assert.Equal(new[] { 0f }, Brakes);
		Assert.True(car.motoSound.isPlaying && Shown("Up") && !Shown("Mid"));
		Assert.InRange(car.motoSound.pitch, 0.95f, 0.961f);
		Assert.InRange(car.motoSound.volume, 0.49f, 0.51f);
		Do("release Up", "press Down", "wait 0.02");
		Assert.Equal(-10, car.wfr.motorTorque);
		Assert.True(Shown("Down") && !Shown("Up"));
		Do("release Down", "wait 3");
		Assert.Equal(0, car.wfl.motorTorque);
		Assert.Equal(new[] { car.carBreakToque }, Brakes);
		Assert.False(car.motoSound.isPlaying);
		Assert.True(Shown("Mid") && !Shown("Down"));
		Do("call SetSound false", "press Up", "wait 0.1");
		Assert.False(car.motoSound.isPlaying);
	}

	[Fact]
	public void Brake() {
		Do("press Mid", "wait 0.02");
		Assert.Equal(new[] { 100f }, Brakes);
		Assert.True(car.leftLight.enabled && car.rightLight.enabled);
		Assert.Equal(1, Get<tk2dSprite>("Mid").color.a);
		Do("release Mid", "wait 0.02");
		Assert.Equal(new[] { car.carBreakToque }, Brakes);
		Assert.False(car.leftLight.enabled || car.rightLight.enabled);
		Assert.Equal(0.6f, Get<tk2dSprite>("Mid").color.a);
	}

	[Fact]
	public void Steering() {
		// The press lands 0.8 above the pan's centre, at angle 90 and inside radius 1. The move
		// reaches (0.8, 0), at angle 0, so the pan turns by DeltaAngle(90, 0) = -90 degrees.
		Do("press Up", "down 180 200", "move 260 120", "wait 0.02");
		Assert.Equal(new[] { 7.5f, 7.5f }, new[] { car.wfl.steerAngle, car.wfr.steerAngle });
		Assert.True(car.rightLight.enabled && !car.leftLight.enabled);
		Do("up 260 120", "wait 0.02");
		Assert.Equal(0, car.wfr.steerAngle);
		// Screen (180, 10) maps to 1.1 below the pan's centre, outside its radius 1, so the drag
		// is ignored.
		Do("down 180 10", "move 260 120", "wait 0.02");
		Assert.Equal(0, car.wfl.steerAngle);
		// From angle 0 the moves pass 90, 180, -90, 0 and 90, each a +90 step of DeltaAngle. The
		// pan's angle would reach 450, so it is clamped to 360.
		Do("up 260 120", "down 260 120", "move 180 200", "move 100 120", "move 180 40", "move 260 120", "move 180 200", "wait 0.02");
		Assert.Equal(-30, car.wfl.steerAngle, 3);
		// Input state is static and outlives the test, so the pointer is released rather than left
		// held.
		Do("up 180 200");
	}

	[Fact]
	public void Clock() {
		Do("wait 0.5");
		// After 26 frames gameTime is about 59.48, and the text shows whole seconds.
		Assert.Equal("Time:59s", Get<tk2dTextMesh>("Timetext").text);
		GameData.gameTime=-5;
		Do("wait 0.02");
		Assert.Equal("Time:0s", Get<tk2dTextMesh>("Timetext").text);
	}

	[Fact]
	public void ChangeView() {
		Do("click ChangeView");
		Assert.True(car.fistCamera.enabled && car.fistCamera.gameObject.active && Shown("ViewPanel"));
		Assert.False(Get<CameraFollow>("GodCamera").enabled || Get<Camera>("GodCamera").gameObject.active);
		Do("click ChangeView");
		Assert.False(car.fistCamera.enabled || car.fistCamera.gameObject.active || Shown("ViewPanel"));
		Assert.True(Get<CameraFollow>("GodCamera").enabled && Get<Camera>("GodCamera").gameObject.active);
	}

	[Fact]
	public void GodCameraFollow() {
		Do("put Car 20 0 30", "wait 0.02");
		var t=Get<Transform>("GodCamera");
		// The expected camera sits 5 back from the car on x and z, at GodPoint's height of 10, so
		// LookAt's yaw is atan2(5, 5) = 45 degrees.
		Assert.Equal("(15, 10, 25)", t.position.ToString());
		Assert.Equal(45, t.eulerAngles.y, 3);
	}

	[Fact]
	public void Pause() {
		// 0.6 s is 30 frames, enough for the 0.5 s scale tween to finish. The time is read once
		// the game is paused.
		Do("click Stop", "wait 0.6");
		var time=GameData.gameTime;
		Assert.Equal("(1, 1, 1)", Get<Transform>("StopMenu").localScale.ToString());
		Do("wait 1", "click Stop", "wait 0.5");
		Assert.Equal(time-0.5f, GameData.gameTime, 3);
		Assert.Equal("(0, 0, 1)", Get<Transform>("StopMenu").localScale.ToString());
	}

	[Fact]
	public void ObstacleHit() {
		var time=GameData.gameTime;
		// hit runs no frame, so the whole drop of 3 after the two car hits comes from the
		// collisions.
		Do("hit Obstacle Bgm");
		Assert.False(Get<AudioSource>("Obstacle").isPlaying);
		Do("hit Obstacle Car", "hit Obstacle Car");
		Assert.Equal(time-3, GameData.gameTime);
		Assert.True(Get<AudioSource>("Obstacle").isPlaying);
	}

	[Fact]
	public void GameOver() {
		GameData.gameTime=0.1f;
		// The 0.1 s left runs out within these 15 frames. The housead clone exists only if
		// Resources.Load finds a housead.prefab under Resources beside the test binary.
		Do("wait 0.3");
		var menu=Get<GameOverMenu>("GameOverMenu");
		Assert.True(GameData.isGameOver && GameData.isStop && GameObject.Find("housead(Clone)")!=null);
		Assert.False(Get<AudioSource>("Bgm").isPlaying || menu.gameOverSound.isPlaying);
		Do("wait 0.3");
		Assert.Equal("(1, 1, 1)", menu.transform.localScale.ToString());
		Assert.True(menu.gameOverSound.isPlaying && !menu.gameOverSound.loop);
	}

	[Fact]
	public void GameOverWhenSet() {
		GameData.isGameOver=true;
		Do("wait 0.02");
		Assert.True(GameData.isStop);
	}

	[Fact]
	public void GameOverButtons() {
		GameData.retriesSinceAd=0;
		GameData.isGameOver=true;
		Do("click Retry");
		Assert.False(GameData.isGameOver);
		Assert.Equal("Level1", Application.loadedLevelName);
		Do("wait 0.02", "click Retry", "wait 0.02", "click Retry");
		Assert.Equal("loading", Application.loadedLevelName);
		Do("click Choose");
		Assert.NotNull(GameObject.Find("Pages"));
		Do("load Level1", "click Back");
		// StartSurface has no builder in Host.levels, so LoadLevel only records the name and the
		// current scene stays.
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialOverlay() {
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("Tutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("Display", -1));
		Do("click TutorialOK");
		Assert.Null(GameObject.Find("Tutorial"));
		Do("load Level1", "wait 0.02");
		// PlayerPrefs outlive the scene, so the reloaded level no longer shows the tutorial.
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void Flashing() {
		Do("wait 0.1");
		// The Flash renderer is hidden after 6 frames (0.12 s) and shown after 11 frames (0.22 s).
		Assert.False(Shown("Flash"));
		Do("wait 0.1");
		Assert.True(Shown("Flash"));
	}

	[Fact]
	public void CameraAspect() {
		Assert.Equal(1.6666f, Camera.main.aspect);
	}

	[Fact]
	public void SwipePages() {
		// With the main camera at the origin, each 100 screen pixels of drag is 1 world unit. This
		// drag goes 2.2 right from the first page, and Pages settles back at x 0.
		Do("load ChooseLevel", "down 480 320", "move 700 320", "up 700 320", "wait 0.3");
		Assert.Equal(0, GameObject.Find("Pages").transform.position.x, 3);
		Do("down 480 320", "move 380 320", "up 380 320", "wait 0.3");
		Assert.Equal(-3.5f, GameObject.Find("Pages").transform.position.x, 3);
		Assert.Equal(new[] { 0, 1, 0 }, new[] { "Dot0", "Dot1", "Dot2" }.Select(d => Get<tk2dSprite>(d).spriteId));
		Do("down 480 320", "move 180 320");
		Assert.Equal(new[] { 0, 0, 1 }, new[] { "Dot0", "Dot1", "Dot2" }.Select(d => Get<tk2dSprite>(d).spriteId));
		Do("wait 0.4", "up 180 320");
		Assert.Equal(-7, GameObject.Find("Pages").transform.position.x, 3);
	}

	[Fact]
	public void Back() {
		GameData.isOnBgm=false;
		GameData.bgmValue=0.3f;
		Do("load ChooseLevel", "wait 0.02", "key Escape");
		Assert.True(Camera.main.audio.mute);
		Assert.Equal(0.3f, Camera.main.audio.volume);
		// GameData is static, so bgmValue is set back to 1 before later tests read it.
		GameData.bgmValue=1;
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Do("platform Android", "key Escape");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Do("load ChooseLevel", "click Back");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void GameDataCalls() {
		GameData.currentLevel=21;
		Do("call WaitAndLoadLevel 0.1");
		// Level 21 leads to "Chooselevel", which still lays ChooseLevel because level names ignore
		// case.
		Assert.Equal("Chooselevel", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Pages"));
		GameData.currentLevel=1;
		GameData.isGameOver=GameData.isStop=MadserveAd.Instance().hasBanner=true;
		Do("call WaitAndLoadLevel 0.1");
		Assert.Equal("loading", Application.loadedLevelName);
		Do("call WaitAndLoading 0.1", "call InstantiateLoading");
		Assert.Equal(2, Host.scene.Count(g => g.name=="loading(Clone)"));
		Do("call LoadStartSurface");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Do("call LoadChooseLevel", "call SetSound false");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.False(GameData.isOnSound || tk2dUIAudioManager.Instance.isOn);
	}

	[Fact]
	public void UnknownCommandsAndNames() {
		Assert.StartsWith("! unknown command", Example.Run("fly Car"));
		Assert.Equal("! no object named Nope", Example.Run("click Nope"));
	}
}
