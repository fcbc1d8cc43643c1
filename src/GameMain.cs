/*
 * Runs a driving round. At start it finds the car by name, wires the reverse, brake and forward
 * buttons and the view and pause toggles, sets up the follow camera, and copies the round's timer
 * and medal thresholds into GameData. Each frame it counts down the timer while the game is not
 * paused, steers the front wheels from the steering control, and sets the lights. When no motor
 * torque is applied, it brakes and fades the engine sound. The buttons only change state; Update
 * turns that state into wheel and sound behaviour.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
	
	public Car carTarget;
	public float time=100;
	public int winGold=20;
	public int winGilver=10;
	public int winCopper=5;
	public tk2dTextMesh Timetext;
	
	public tk2dUIToggleButton changeViewButton;
	
	public tk2dUIToggleButton stopButton;
	public tk2dUIManager uiManager;
	public GameObject winMenu;
	public StopMenu stopMenu;
	public Camera fistCamera;
	public CameraFollow godCamera;
	public AudioSource bgmSound;
	public PanCtrl pan;
	
	
	public tk2dSprite spriteDown ;
	public tk2dButton buttonDown;
	
	public tk2dSprite spriteMid ;
	public tk2dButton buttonMid;

	
	public tk2dSprite spriteUp ;
	public tk2dButton buttonUp;
	
	public tk2dSprite viewPanel;

	public GameObject loadingPlayerPrefs;
	
	
	private bool isMotoSoundPlaying=false;

	
	/// <summary>
	/// Sign applied to motor torque: 1 drives forward and -1 reverses. The up and down buttons set
	/// it before gas is applied.
	/// </summary>
	private int mdirection=1;
	// Use this for initialization
	void Start () {
		// Relies on Car renaming its object to Car in Awake, which runs before this Start for
		// objects loaded with the scene.
		carTarget=GameObject.Find("Car").GetComponent<Car>();
		// Moves the centre of mass to y -1 in the rigidbody's local space and keeps x and z, which
		// lowers it.
		carTarget.rigidbody.centerOfMass=new Vector3(carTarget.rigidbody.centerOfMass.x,-1f,carTarget.rigidbody.centerOfMass.z);
		this.changeViewButton.OnToggle+=(ChangeView);
		
		this.buttonDown.ButtonDownEvent+=(this.onDownPress);
		this.buttonDown.ButtonUpEvent+=(this.onDownRelease);
		this.buttonMid.ButtonDownEvent+=(this.onMidPress);
		this.buttonMid.ButtonUpEvent+=(this.onMidRelease);
		this.buttonUp.ButtonDownEvent+=(this.onUpPress);
		this.buttonUp.ButtonUpEvent+=(this.onUpRelease);
		
		this.spriteDown.renderer.enabled=false;
		this.spriteMid.renderer.enabled=true;
		this.spriteMid.color=new Color(1f,1f,1f,0.6f);
		this.spriteUp.renderer.enabled=false;
		
		this.stopButton.OnToggle+=(this.StopGame);
		
		// The follow camera aims at the car and stays within 5 units of the car's godPoint on x
		// and z. It only starts moving once SetIn is called.
		this.godCamera.target=this.carTarget.gameObject;
		this.godCamera.godPoint=this.carTarget.godPoint;
		this.godCamera.changeValue=5f;
		this.godCamera.isGod=true;
		this.godCamera.SetIn();
		this.fistCamera=carTarget.fistCamera;
		
		godCamera.enabled=true;
		fistCamera.enabled=false;
		this.viewPanel.renderer.enabled=false;
		if(GameData.isOnBgm)
		{
			bgmSound.volume=GameData.bgmValue;
			bgmSound.loop=true;
			bgmSound.Play();
		}
		
		
		
		// Copies this scene's round length into the shared timer, which obstacles and the
		// game-over menu also read.
		GameData.gameTime=this.time;
		
		if(carTarget.rightLight!=null)
		{
			carTarget.rightLight.enabled=false;
			carTarget.leftLight.enabled=false;
		}
		
		GameData.winGold=this.winGold;
		GameData.winGilver=this.winGilver;
		GameData.winCopper=this.winCopper;
		// Clears the pause, win and game-over flags left over from an earlier round.
		GameData.Reset();
		
		GameData.loadingPlayerPrefs=this.loadingPlayerPrefs;
	}

	void StopGame(tk2dUIToggleButton obj)
	{
		if(!stopButton.IsOn)
		{
			
			this.stopMenu.Show();
		}
		else
		{
			this.stopMenu.Hide();
		}

	}
	
	/// <summary>
	/// Swaps between the follow camera and fistCamera, deactivating the unused camera's object and
	/// showing the view panel only with fistCamera.
	/// </summary>
	void ChangeView(tk2dUIToggleButton obj)
	{
		if(godCamera.enabled)
		{
			godCamera.enabled=false;
			fistCamera.enabled=true;
			fistCamera.gameObject.active=true;
			godCamera.gameObject.active=false;
			this.viewPanel.renderer.enabled=true;
		}
		else
		{	godCamera.enabled=true;
			fistCamera.enabled=false;
			fistCamera.gameObject.active=false;
			godCamera.gameObject.active=true;
			this.viewPanel.renderer.enabled=false;
		}
	}
	
	
	void OnGasDown(tk2dButton source)
	{
		
		carTarget.wfr.motorTorque=mdirection*carTarget.maxMoto;
		carTarget.wfl.motorTorque=mdirection*carTarget.maxMoto;
		if(!isMotoSoundPlaying&&GameData.isOnSound)
		{
			carTarget.motoSound.Play();
			isMotoSoundPlaying=true;
		}
		
		
	}
	void OnGasUp(tk2dButton source)
	{
		carTarget.wfr.motorTorque=0;
		carTarget.wfl.motorTorque=0;
		
	}
	void OnBreakDown(tk2dButton source)
	{
		carTarget.nowCarBreakToque=100f;
		
	}
	void OnBreakUp(tk2dButton source)
	{
		carTarget.nowCarBreakToque=carTarget.carBreakToque;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(GameData.isGameOver)
		{
			bgmSound.Stop();
		}
		if(GameData.isWin)
		{
			bgmSound.Stop();
		}
		if(!GameData.isStop)
		{
			GameData.gameTime-=Time.deltaTime;
			// The cast truncates toward zero, so 2.7 s shows as 2, and negative values are clamped
			// to 0 for display.
			int timeInt=(int) GameData.gameTime;
			if(timeInt<0)
			{
				timeInt=0;
			}
			Timetext.text="Time:"+timeInt.ToString()+"s";
			Timetext.Commit();
		}
		// Maps the steering angle to a wheel angle with the sign inverted: with maxSteer 30, a pan
		// angle of 180 gives -15 degrees.
		carTarget.wfl.steerAngle=-(this.pan.angle/360)*this.carTarget.maxSteer;
		carTarget.wfr.steerAngle=-(this.pan.angle/360)*this.carTarget.maxSteer;
		
		if(GameData.isPC)
		{
		}
		
		
		if(carTarget.leftLight!=null)
		{
			// Braking lights both lights. While the motor is driving forward, a steer angle beyond
			// 5 degrees either way lights only one side.
			if(carTarget.nowCarBreakToque==100)
			{
				carTarget.leftLight.enabled=true;
				carTarget.rightLight.enabled=true;
			}
			else
			{
				carTarget.leftLight.enabled=false;
				carTarget.rightLight.enabled=false;
			}
			if(carTarget.wfl.motorTorque>0f)
			{
				if(carTarget.wfl.steerAngle>5f)
				{
					carTarget.rightLight.enabled=true;
					carTarget.leftLight.enabled=false;
				}
				if(carTarget.wfl.steerAngle<-5)
				{
					carTarget.rightLight.enabled=false;
					carTarget.leftLight.enabled=true;
					
				}
			}
		}
		// Only the front-right torque is checked, because the gas handlers always give both front
		// wheels the same torque.
		if(carTarget.wfr.motorTorque==0)
		{
			carTarget.wfl.brakeTorque=carTarget.nowCarBreakToque;
			carTarget.wfr.brakeTorque=carTarget.nowCarBreakToque;
			carTarget.wbl.brakeTorque=carTarget.nowCarBreakToque;
			carTarget.wbr.brakeTorque=carTarget.nowCarBreakToque;
			
			if(carTarget.motoSound.pitch>0.5f)
			{
				// With no throttle, pitch eases down toward 0.5 and volume drops 0.01 per frame.
				// Near zero volume the sound stops, and the next gas press can restart it.
				carTarget.motoSound.pitch-=0.01f;
			}
			if(carTarget.motoSound.volume>0.01f)
			{
				carTarget.motoSound.volume-=0.01f;
			}
			else
			{
				carTarget.motoSound.volume=0;
				this.isMotoSoundPlaying=false;
				carTarget.motoSound.Stop();
			}
		}
		else
		{
			carTarget.wfl.brakeTorque=0;
			carTarget.wfr.brakeTorque=0;
			carTarget.wbl.brakeTorque=0;
			carTarget.wbr.brakeTorque=0;
			
			// Under throttle, all brakes are released, and pitch and volume rise 0.01 per frame
			// toward 0.95 and the sound volume setting.
			if(carTarget.motoSound.pitch<0.95f)
			{
				carTarget.motoSound.pitch+=0.01f;
			}
			if(carTarget.motoSound.volume<GameData.soundValue)
			{
				carTarget.motoSound.volume+=0.01f;
			}
		}
		
	}
	
	
	void onDownPress(tk2dButton source)
	{
		mdirection=-1;
		this.spriteDown.renderer.enabled=true;
		this.spriteMid.renderer.enabled=false;
		this.spriteUp.renderer.enabled=false;
		this.OnGasDown(source);
	}
	void onDownRelease(tk2dButton source)
	{
		// Releasing reverse keeps mdirection at -1 and cuts torque, and the middle sprite becomes
		// the visible indicator again.
		mdirection=-1;
		this.spriteDown.renderer.enabled=false;
		this.spriteMid.renderer.enabled=true;
		this.spriteUp.renderer.enabled=false;
		this.OnGasUp(source);
	}
	
	void onUpPress(tk2dButton source)
	{
		
		mdirection=1;
		this.spriteDown.renderer.enabled=false;
		this.spriteMid.renderer.enabled=false;
		this.spriteUp.renderer.enabled=true;
		this.OnGasDown(source);
	}
	void onUpRelease(tk2dButton source)
	{
		mdirection=1;
		this.spriteDown.renderer.enabled=false;
		this.spriteMid.renderer.enabled=true;
		this.spriteUp.renderer.enabled=false;
		this.OnGasUp(source);
	}
	
	void onMidPress(tk2dButton source)
	{
		this.spriteDown.renderer.enabled=false;
		this.spriteMid.renderer.enabled=true;
		this.spriteMid.color=new Color(1f,1f,1f,1f);
		this.spriteUp.renderer.enabled=false;
		this.OnBreakDown(source);
	}
	void onMidRelease(tk2dButton source)
	{
		this.spriteDown.renderer.enabled=false;
		this.spriteMid.renderer.enabled=true;
		this.spriteMid.color=new Color(1f,1f,1f,0.6f);
		this.spriteUp.renderer.enabled=false;
		this.OnBreakUp(source);
	}
	
}
