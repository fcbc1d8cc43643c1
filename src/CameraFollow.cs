/*
 * Keeps the camera at the reference point's height and within changeValue of it on x and z, then
 * turns it to face the target each frame. Nothing happens until SetIn has been called and isGod is
 * set.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public GameObject target;
	public GameObject godPoint;
	public float changeValue=1f;
	public bool isGod;
	private bool hasPoint;
	// Use this for initialization
	void Start () {
		
	}
	public void SetIn()
	{
		hasPoint=true;
	}

	// Update is called once per frame
	void LateUpdate () {
		if(hasPoint&&isGod)
		{
			Vector3 thisPos=Vector3.zero;
			thisPos.y=godPoint.transform.position.y;
			thisPos.x=this.transform.position.x;
			thisPos.z=this.transform.position.z;



			// Example: with godPoint x at 10 and changeValue 5, a camera at x 17 snaps to 15,
			// while one at x 12 is left alone.
			if(this.transform.position.x-godPoint.transform.position.x>changeValue)
			{
				thisPos.x=godPoint.transform.position.x+changeValue;
			}
			if(this.transform.position.x-godPoint.transform.position.x<-changeValue)
			{
				thisPos.x=godPoint.transform.position.x-changeValue;
			}

			if(this.transform.position.z-godPoint.transform.position.z>changeValue)
			{
				thisPos.z=godPoint.transform.position.z+changeValue;
			}
			if(this.transform.position.z-godPoint.transform.position.z<-changeValue)
			{
				thisPos.z=godPoint.transform.position.z-changeValue;
			}

			this.transform.position=thisPos;
			transform.LookAt(target.transform);

		
		}
	}

}
