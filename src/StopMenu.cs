/*
 * Pauses the game and tweens the menu up from zero scale; Hide cancels that named tween, collapses
 * the menu and unpauses.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {

	void Start () {
		this.transform.localScale=new Vector3(0,0,1f);
	}
	public void Show()
	{
		GameData.isStop=true;
		iTween.ScaleTo(this.gameObject,iTween.Hash("name","stopmenu","time",0.5,"x",1,"y",1,"EaseType","easeOutBack"));
	}
	public void Hide()
	{
		iTween.StopByName("stopmenu");
		this.transform.localScale=new Vector3(0,0,1f);
		GameData.isStop=false;
	}
}
