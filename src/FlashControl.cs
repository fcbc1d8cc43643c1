/*
 * Blinks the renderer by counting frames: with FlashSpeed 10 it is hidden from count 0 to 4 and
 * shown from 5 to 9.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	int i=5;
	public int FlashSpeed=10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(i==0)
		{
			this.gameObject.renderer.enabled=false;
		}
		else if(i==FlashSpeed/2)
		{
			this.gameObject.renderer.enabled=true;
		}
		i++;
		i=i%FlashSpeed;
	}
}
