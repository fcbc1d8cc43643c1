/*
 * The first time an object named Car or Carrier collides with this one, it takes three seconds off
 * the shared timer and plays a hit sound if sound is on. Later hits are ignored.
 */
using UnityEngine;

public class DongtaiBody : MonoBehaviour {

	public AudioSource hitSound;
	private bool hasHit=false;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnCollisionEnter(Collision collision)
	{
		if(!hasHit)
		{
			
			if(collision.gameObject.name=="Car"||collision.gameObject.name=="Carrier")
			{

				GameData.gameTime-=3;
				if(GameData.isOnSound)
				{
					hitSound.volume=GameData.soundValue;
					hitSound.Play();
				}
				hasHit=true;
			}
		}
	}
}
