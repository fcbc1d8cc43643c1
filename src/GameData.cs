/*
 * Holds global game state in static fields shared across scenes: the pause, win and game-over
 * flags, sound settings, the countdown timer, medal thresholds, level progress and the loading
 * prefab. Other scripts write these fields directly. The static helpers reset the round flags,
 * switch scenes and spawn the loading object.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {
	public static  bool isStop=false;
	public static bool isGameOver;
	public static bool isWin;
	public static  bool isDebugVersion=false;

	public static bool isOnSound=true;
	public static bool isOnBgm=true;
	public static float soundValue=1f;
	public static float bgmValue=1f;
	public static bool isPC=true;
	/// <summary>
	/// Seconds left in the round. Scene scripts overwrite it at the start of a round and subtract
	/// from it during play.
	/// </summary>
	public static float gameTime=30;
	public static int winGold=20;
	public static int winGilver=10;
	public static int winCopper=5;
	
	public static int currentLevel=1;
	public static int totalLevel=20;
	public static bool isEnglishVersion=true;
	/// <summary>
	/// A scene script must assign this before InstantiateLoading runs, because Instantiate receives
	/// it directly.
	/// </summary>
	public static GameObject loadingPlayerPrefs;

	public static int levelsSinceAd=3;
	public static int retriesSinceAd=0;
	// Use this for initialization
	void Start () 
	{
	
	}
	public static void Reset() 
	{
		MadserveAd.Instance().DestroyBannerAd();
		isGameOver=false;
		isStop=false;
		isWin=false;

	}

	public static void SetSound(bool isOn)
	{
		isOnSound=isOn;
		tk2dUIAudioManager.Instance.SetSound(isOn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static IEnumerator WaitAndLoadLevel(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// Once currentLevel passes totalLevel, for example 21 of 20, control returns to level
		// selection instead of loading the next level.
		if(currentLevel>totalLevel)
		{
			Application.LoadLevel("Chooselevel");
		}
		else
		{
			levelsSinceAd++;
			if(levelsSinceAd>=1)
			{
				levelsSinceAd=0;
				Application.LoadLevel("loading");
			}
			else
			{
				retriesSinceAd=0;
				Application.LoadLevelAsync("LoadLevelScene");
			}
		}
	}

	public static IEnumerator Wait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}
	public static IEnumerator WaitAndLoading(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		GameData.InstantiateLoading();
	}
	public static void InstantiateLoading()
	{
		GameObject.Instantiate(GameData.loadingPlayerPrefs);
	}

	public static void MoreGames()
	{
		Debug.Log("MoreGame");
	}
	public static void Rate()
	{
		Debug.Log("Rate");
	}

	public static void LoadChooseLevel()
	{
		Application.LoadLevel("ChooseLevel");

	}
	public static void LoadStartSurface()
	{
		Application.LoadLevel("StartSurface");

	}

}
