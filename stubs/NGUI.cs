// Stand-in for NGUI, a Unity UI asset: only the classes and members this game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
	public float fillAmount = 1;
}

public class UIButton : MonoBehaviour {
	public string normalSprite, hoverSprite, pressedSprite;
}

public class UIPanel : MonoBehaviour {
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIScrollView : MonoBehaviour {
	public bool canMoveHorizontally, canMoveVertically;
}

public class SpringPanel : MonoBehaviour {
	// Moves the panel to the target at once instead of springing there over several frames.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		go.transform.localPosition = pos;
		return null;
	}
}

public static class NGUITools {
	// The object itself first, then its parents.
	public static T FindInParents<T>(GameObject go) where T : Component {
		for(Transform t = go.transform; t != null; t = t.parent) {
			if(t.GetComponent<T>() != null) return t.GetComponent<T>();
		}
		return null;
	}
}
