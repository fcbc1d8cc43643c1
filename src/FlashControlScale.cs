/*
 * Records the object's starting local scale and defines coroutines that log messages at deltaTime
 * intervals. Nothing in this class starts them.
 */
using UnityEngine;
using System.Collections;

public class FlashControlScale : MonoBehaviour 
{
	public Vector3 localScale;
	int i=5;
	public int flashSpeed=10;
	public float scale=0.8f;
	public float deltaTime=0.5f;
	// Use this for initialization
	void Start () 
	{
		this.localScale=this.gameObject.transform.localScale;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	IEnumerator loop()
	{
		// Repeats forever, waiting deltaTime seconds before each pass.
		while(true)
		{
		yield return new WaitForSeconds(this.deltaTime);
			Debug.Log("Loop");
		this.flash();
		}
	}
	IEnumerator flash()
	{
		Debug.Log("scale");
		yield return new WaitForSeconds(this.deltaTime);
		Debug.Log("Local");
		yield return new WaitForSeconds(this.deltaTime);
	}
}
