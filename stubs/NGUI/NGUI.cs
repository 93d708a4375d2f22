// Small replacement for the NGUI toolkit: the members the scripts use of its labels, sprites, UI
// root, selection (UICamera), tweens and helpers. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
	public string spriteName;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public class UICamera : MonoBehaviour {
	static GameObject selected;

	// A new selection sends OnSelect(false) to the old object and OnSelect(true) to the new one.
	public static GameObject selectedObject {
		get { return selected; }
		set {
			if (selected) selected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			selected = value;
			if (selected) selected.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void Notify (GameObject go, string funcName, object obj) {
		if (NGUITools.GetActive(go)) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

// Runs its factor towards 1 (forward) or 0 over duration seconds of real time.
public class UITweener : MonoBehaviour {
	public int tweenGroup;
	public float duration = 1;
	public float factor;
	float direction;

	public void Play (bool forward) { direction = forward ? 1 : -1; }

	public void Reset () {
		factor = 0;
		direction = 0;
	}

	void Update () {
		factor = Mathf.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0, 1);
	}
}

public static class NGUITools {
	public static bool GetActive (GameObject go) { return go && go.activeInHierarchy; }
}
