// Stand-in for NGUI, the UI widget kit: only the widget members that the scripts and the example
// use. Nothing is drawn; widgets keep their values so that the example can show them.
using UnityEngine;

public class UIRoot : MonoBehaviour { }

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
}

public class UIButton : MonoBehaviour {
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}

// A change of value sends functionName to eventReceiver, the way the slider notifies its listener.
public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName;
	float current;

	public float value {
		get { return current; }
		set {
			if (current == value) {
				return;
			}
			current = value;
			if (eventReceiver != null) {
				eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class UIPlayTween : MonoBehaviour {
	public void Play(bool forward) { Host.Print("tween: " + gameObject.name + " plays"); }
}

// Spins its object around z while enabled.
public class TweenRotation : MonoBehaviour {
	void Update() { transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, 720 * Time.deltaTime); }
}
