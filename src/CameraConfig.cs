/*
 * Forces the camera on this object to a fixed width-to-height aspect ratio at startup.
 */
using UnityEngine;


public class CameraConfig : MonoBehaviour {

	// Use this for initialization
	void Start () {
		camera.aspect=1.6666f;
	
	}
	
	// Update is called once per frame
	void Update () {
	}


}
