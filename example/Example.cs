// The host's part, as Unity's would be: lays each scene in code and plays it from commands typed one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Example {
	/// <summary>
	/// Registers the scene builders by level name before Main or the first Run. The table ignores
	/// case, so loading "Chooselevel" also lays ChooseLevel.
	/// </summary>
	static Example() {
		Host.levels["Level1"]=Level;
		Host.levels["ChooseLevel"]=ChooseLevel;
	}

	/// <summary>
	/// Loads the level named by the first argument, or Level1, then answers each input line with
	/// Run until input ends.
	/// </summary>
	public static void Main(string[] args) {
		Application.LoadLevel(args.Length>0 ? args[0] : "Level1");
		for(string line; (line=Console.ReadLine())!=null;) Console.WriteLine(Run(line));
	}

	/// <summary>
	/// Every field the game scripts read is wired here before LoadLevel calls Host.Wake, so Awake
	/// and OnEnable already see a complete scene.
	/// </summary>
	public static void Level() {
		var car=Add<Car>("Car");
		car.gameObject.AddComponent<Rigidbody>();
		car.motoSound=car.gameObject.AddComponent<AudioSource>();
		car.motoSound.pitch=0.5f;
		car.motoSound.volume=0;
		car.wfl=Add<WheelCollider>("WheelFL");
		car.wfr=Add<WheelCollider>("WheelFR");
		car.wbl=Add<WheelCollider>("WheelBL");
		car.wbr=Add<WheelCollider>("WheelBR");
		car.leftLight=Add<Light>("LeftLight");
		car.rightLight=Add<Light>("RightLight");
		// GodPoint sits 10 above the car and the first-person camera 1 above it, both moving with
		// the car's transform.
		car.godPoint=Obj("GodPoint", 0, 10, car.transform);
		car.fistCamera=Obj("FistCamera", 0, 1, car.transform).AddComponent<Camera>();
		var main=Add<GameMain>("GameMain");
		main.time=60;
		main.winGold=40;
		main.winGilver=30;
		main.winCopper=20;
		main.Timetext=Add<tk2dTextMesh>("Timetext");
		main.changeViewButton=Add<tk2dUIToggleButton>("ChangeView");
		main.stopButton=Add<tk2dUIToggleButton>("Stop");
		// The stop toggle starts on, so its first click turns IsOn off.
		main.stopButton.IsOn=true;
		main.stopMenu=Add<StopMenu>("StopMenu");
		main.godCamera=Add<CameraFollow>("GodCamera");
		main.godCamera.gameObject.AddComponent<Camera>();
		main.bgmSound=Add<AudioSource>("Bgm");
		// With the UI camera at the origin, screen (180, 200) maps to world (-3, -1.2), which is
		// 0.8 above this pan's centre and so inside its default radius 1.
		main.pan=Obj("Pan", -3, -2).AddComponent<PanCtrl>();
		main.buttonDown=Pedal("Down", out main.spriteDown);
		main.buttonMid=Pedal("Mid", out main.spriteMid);
		main.buttonUp=Pedal("Up", out main.spriteUp);
		main.viewPanel=Sprite("ViewPanel");
		main.loadingPlayerPrefs=Prefab("loading");
		var ui=Add<Camera>("UICamera");
		ui.gameObject.tag="MainCamera";
		ui.gameObject.AddComponent<CameraConfig>();
		var menu=Add<GameOverMenu>("GameOverMenu");
		menu.chooseButton=Add<tk2dUIItem>("Choose");
		menu.retryButton=Add<tk2dUIItem>("Retry");
		menu.backButton=Add<tk2dUIItem>("Back");
		menu.textSprit=Sprite("GameOverText");
		menu.gameOverSound=menu.gameObject.AddComponent<AudioSource>();
		var body=Add<DongtaiBody>("Obstacle");
		body.hitSound=body.gameObject.AddComponent<AudioSource>();
		Add<DisplayWidgetsControl>("Tutorial").buttons=new[] { Add<tk2dUIItem>("TutorialOK") };
		Add<FlashControl>("Flash").gameObject.AddComponent<Renderer>();
	}

	public static void ChooseLevel() {
		var camera=Add<Camera>("MainCamera");
		camera.gameObject.tag="MainCamera";
		camera.gameObject.AddComponent<AudioSource>();
		var control=Add<ChooseLevelControl>("ChooseLevel");
		control.pagesParent=Obj("Pages", 0, 0);
		control.pages=new GameObject[3];
		control.dots=new tk2dSprite[3];
		for(int i=0; i<3; i++) {
			// Pages are spaced pageInterval apart along x, using the control's field value from
			// before any of its scripts run.
			control.pages[i]=Obj("Page"+i, i*control.pageInterval, 0, control.pagesParent.transform);
			control.dots[i]=Sprite("Dot"+i, "DarkDot", "LightDot");
		}
		control.dots[0].spriteId=1;
		control.b_Goback=Add<tk2dUIItem>("Back");
		control.loadingPlayerPrefs=Prefab("loading");
	}

	/// <summary>
	/// The parent is set first, so x and y are offsets from it when one is given.
	/// </summary>
	static GameObject Obj(string name, float x=0, float y=0, Transform parent=null) {
		var g=new GameObject(name);
		g.transform.parent=parent;
		g.transform.localPosition=new Vector3(x, y, 0);
		return g;
	}
	/// <summary>
	/// Every call makes a new object, so names may repeat, and Find returns the newest.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();
	static GameObject Prefab(string name) => new GameObject(name) { active=false };
	static tk2dSprite Sprite(string name, params string[] collection) {
		var sprite=Add<tk2dSprite>(name);
		sprite.gameObject.AddComponent<Renderer>();
		sprite.collection=collection;
		return sprite;
	}
	static tk2dButton Pedal(string name, out tk2dSprite sprite) {
		sprite=Sprite(name);
		return sprite.gameObject.AddComponent<tk2dButton>();
	}

	/// <summary>
	/// Returns ok, the text of show, or a line starting with !. Any exception, such as a missing
	/// word or an unknown name, becomes that line. When Invoke threw, the reflection wrapper is
	/// stripped so the message is the inner one.
	/// </summary>
	public static string Run(string line) {
		var w=line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch(w[0]) {
				case "wait": Wait(F(w[1])); break;
				case "press": Find(w[1]).GetComponent<tk2dButton>().Press(); break;
				case "release": Find(w[1]).GetComponent<tk2dButton>().Release(); break;
				case "click": Find(w[1]).GetComponent<tk2dUIItem>().Click(); break;
				// The single 0.02 s frame that follows is the one in which Update sees the press
				// or release edge.
				case "down": case "move": case "up": Host.Pointer(F(w[1]), F(w[2]), w[0]!="up"); Wait(0.02f); break;
				case "key": Host.KeyUp(Enum.Parse<KeyCode>(w[1])); Wait(0.02f); break;
				case "platform": Application.platform=Enum.Parse<RuntimePlatform>(w[1]); break;
				case "hit": Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject=Find(w[2]) }); break;
				case "put": Find(w[1]).transform.position=new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
				case "load": Application.LoadLevel(w[1]); break;
				// GameData is dumped by its public static members, and any other name by each
				// component's instance members.
				case "show": return w[1]=="GameData" ? Dump(typeof(GameData), null) : string.Join("\n", Find(w[1]).GetComponents<Component>().Select(c => Dump(c.GetType(), c)));
				case "call": Call(w[1], w.Skip(2).ToArray()); break;
				default: return "! unknown command: "+line;
			}
			return "ok";
		} catch(Exception e) {
			return "! "+(e.InnerException ?? e).Message;
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	static void Wait(float seconds) {
		// Steps in 0.02 s frames from t=0.01, so the count rounds: wait 0.02 runs 1 frame and wait
		// 1 runs 50.
		for(float t=0.01f; t<seconds; t+=0.02f) Host.Frame(0.02f);
	}
	/// <summary>
	/// Unlike GameObject.Find, this also sees inactive objects and returns the last match.
	/// </summary>
	public static GameObject Find(string name) => Host.scene.LastOrDefault(g => g.name==name) ?? throw new ArgumentException("no object named "+name);
	static string Dump(Type type, object o) =>
		type.Name+": "+string.Join(", ", type.GetMembers(BindingFlags.Public|(o==null ? BindingFlags.Static : BindingFlags.Instance))
			.Where(m => m.DeclaringType!=typeof(Component) && (m is FieldInfo || m is PropertyInfo))
			.Select(m => m.Name+"="+Text(m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o))));
	static string Text(object value) => value is Array a ? "["+string.Join(" ", a.Cast<object>())+"]" : value+"";
	/// <summary>
	/// Argument strings are converted to the parameter types, so "SetSound false" passes the bool
	/// false. A returned IEnumerator is driven as a coroutine, waiting out each yielded
	/// WaitForSeconds in frames; any other yielded value fails the cast.
	/// </summary>
	static void Call(string name, string[] args) {
		var m=typeof(GameData).GetMethod(name) ?? throw new ArgumentException("no GameData."+name);
		var e=m.Invoke(null, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray()) as IEnumerator;
		while(e!=null && e.MoveNext()) Wait(((WaitForSeconds)e.Current).seconds);
	}
}
