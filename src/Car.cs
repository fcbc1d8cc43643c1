/*
 * Holds the car's tuning values, wheel colliders, lights, engine sound and camera references,
 * which the driving script reads and writes. It renames its object to Car so that other scripts
 * can find it by name.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public float maxSteer=30f;
	public float maxMoto=10f;
	public float carBreakToque=5f;

	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;

	public Light rightLight;
	public Light leftLight;

	public float nowCarBreakToque;

	public AudioSource motoSound;

	public GameObject godPoint;

	public Camera fistCamera;
	// Use this for initialization
	void Awake()
	{
		this.gameObject.name="Car";
	}

	void Start () 
	{
		this.nowCarBreakToque=this.carBreakToque;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
