/*
 * Shows this overlay only while the saved Display flag is unset, sets the flag on first run, and
 * removes the overlay when the first button is clicked.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {

	public GameObject[] widgets;
	public tk2dUIItem[] buttons;
	float time=0.5f;
	void OnEnable()
	{
		this.buttons[0].OnClick+=(OnDestroyDisplay);
	}
	void OnDisable()
	{
		buttons[0].OnClick-=(OnDestroyDisplay);
	}
	void Start () {
		if(PlayerPrefs.GetInt("Display",-1)==1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			PlayerPrefs.SetInt("Display",1);

		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
	}
	void OnDestroyDisplay()
	{
		Destroy(this.gameObject);
	}
	


	}
