// Replacement for 2D Toolkit (tk2d): sprites, text, and the buttons and toggles that the host clicks, presses and releases.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string[] collection=new string[0];
	public int spriteId;
	public Color color=new Color(1, 1, 1, 1);
	public int GetSpriteIdByName(string name) => Array.IndexOf(this.collection, name);
}

public class tk2dTextMesh : MonoBehaviour {
	public string text="";
	/// <summary>
	/// Does nothing here. In 2D Toolkit, Commit rebuilds the text mesh, while this stub keeps only
	/// the string.
	/// </summary>
	public void Commit() {}
}

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;
	public virtual void Click() => this.OnClick?.Invoke();
}

public class tk2dUIToggleButton : tk2dUIItem {
	public bool IsOn;
	public event Action<tk2dUIToggleButton> OnToggle;
	public override void Click() { this.IsOn=!this.IsOn; this.OnToggle?.Invoke(this); }
}

public class tk2dButton : MonoBehaviour {
	public event Action<tk2dButton> ButtonDownEvent, ButtonUpEvent;
	public void Press() => this.ButtonDownEvent?.Invoke(this);
	public void Release() => this.ButtonUpEvent?.Invoke(this);
}

public class tk2dUIManager : MonoBehaviour {}

public class tk2dUIAudioManager {
	public static tk2dUIAudioManager Instance=new tk2dUIAudioManager();
	public bool isOn=true;
	public void SetSound(bool isOn) => this.isOn=isOn;
}
