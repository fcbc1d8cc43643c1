/*
 * Turns a drag that starts within radius of this object into a z rotation. Each frame adds the
 * shortest change in the pointer's angle around the object, clamps the sum to ±360 and snaps it
 * back to 0 on release.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {

	public float angle=0f;
	public float radius=1f;
	private bool isTouch=false;
	private float lastAngle;

	void Update () {
		Vector3 pos=Camera.main.ScreenToWorldPoint(Input.mousePosition)-this.transform.position;
		float pointAngle=Mathf.Atan2(pos.y,pos.x)*Mathf.Rad2Deg;
		if(Input.GetMouseButtonDown(0))
		{
			this.isTouch=pos.x*pos.x+pos.y*pos.y<=this.radius*this.radius;
		}
		else if(this.isTouch)
		{
			this.angle=Mathf.Clamp(this.angle+Mathf.DeltaAngle(this.lastAngle,pointAngle),-360f,360f);
		}
		if(Input.GetMouseButtonUp(0))
		{
			this.isTouch=false;
			this.angle=0f;
		}
		this.lastAngle=pointAngle;
		this.transform.eulerAngles=new Vector3(0,0,this.angle);
	}
}
