/*
 * Drives the game-over panel, which starts scaled to zero. When the game is flagged over or the
 * shared timer reaches zero, it scales in, pauses play and, if music is on, plays a sound half a
 * second later. Its buttons lead back to the start screen, to level selection or to a retry.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {

	public tk2dUIItem chooseButton;
	public tk2dUIItem retryButton;
	public tk2dUIItem backButton;
	public tk2dSprite textSprit;
	public AudioSource gameOverSound;

	public bool isOn=false;
	// Use this for initialization
	void OnEnable()
	{
	
		backButton.OnClick+=GameData.LoadStartSurface;
		chooseButton.OnClick+=GameData.LoadChooseLevel;
	}
	void OnDisable()
	{
		backButton.OnClick-=GameData.LoadStartSurface;
		chooseButton.OnClick-=GameData.LoadChooseLevel;
	}
	void Start () {
	  
		this.transform.localScale=new Vector3(0,0,1f);
		retryButton.OnClick+=(OnReset);
		
	}	
	void OnReset()
	{
		GameData.Reset();
		GameData.retriesSinceAd++;
		// Every third retry loads the loading scene instead of reloading the current level, and
		// then the counter restarts.
		if(GameData.retriesSinceAd>=3)
		{
			GameData.retriesSinceAd=0;
			Application.LoadLevel("loading");

		}
		else
		Application.LoadLevel(Application.loadedLevelName );
	}

	// Update is called once per frame
	void Update () {
	if(GameData.isGameOver&&!isOn)
		{
			Show();
			isOn=true;
			if(GameData.isOnBgm)
				{
					iTween.MoveTo(this.gameObject,iTween.Hash("name","playGameOverSound","time",0.5,"oncomplete","PlayGameOverSound"));
				}
			
		}
		// When the timer runs out, this also raises isGameOver so other scripts react; isOn keeps
		// Show from running again every frame.
		if(GameData.gameTime<=0f&&!isOn)
		{
			Show();
			isOn=true;
			GameData.isGameOver=true;
			if(GameData.isOnBgm)
			iTween.MoveTo(this.gameObject,iTween.Hash("name","playGameOverSound","time",0.5,"oncomplete","PlayGameOverSound"));
		}
		
	}
	public void PlayGameOverSound()
	{

		gameOverSound.volume=GameData.bgmValue;
		gameOverSound.loop=false;
		gameOverSound.Play();
	}
	public void Show()
	{
		GameObject.Instantiate(Resources.Load("housead"));
		this.transform.localScale=new Vector3(0,0,1f);
		GameData.isStop=true;
		iTween.ScaleTo(this.gameObject,iTween.Hash("name","gameovermenu","time",0.5,"x",1,"y",1,"EaseType","easeOutBack"));
	}
	public void Hide()
	{
		iTween.StopByName("gameovermenu");
		this.transform.localScale=new Vector3(0,0,1f);
		GameData.isStop=false;
	
	}
}
