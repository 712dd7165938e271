// Stand-in for the NGUI widgets that the game's scripts use (not NGUI itself): sprites and labels hold their names
// and texts, nothing is drawn.
using AnimationOrTween;
using UnityEngine;

public class UIAtlas : MonoBehaviour { }

public class UISprite : MonoBehaviour {
    public string spriteName;

    public void ChangeSprite(string name) {
        spriteName = name;
    }
}

public class UILabel : MonoBehaviour {
    public string text;
}

public class UIImageButton : MonoBehaviour { }

/// <summary>A change of the value sends functionName with the value to eventReceiver.</summary>
public class UISlider : MonoBehaviour {
    public GameObject eventReceiver;
    public string functionName;
    float value = 1f;

    public float sliderValue {
        get { return value; }
        set {
            this.value = value;
            if (eventReceiver != null) eventReceiver.SendMessage(functionName, value);
        }
    }
}

/// <summary>Plays forward when enabled, on real time; at its end it sends callWhenFinished to eventReceiver.</summary>
public class UITweener : MonoBehaviour {
    public GameObject eventReceiver;
    public string callWhenFinished;
    public float duration = 0.3f;
    public Direction direction = Direction.Forward;
    float factor;
    float lastTime;

    void OnEnable() {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update() {
        factor += (Time.realtimeSinceStartup - lastTime) / duration * (int)direction;
        lastTime = Time.realtimeSinceStartup;
        if (factor > 0f && factor < 1f) return;
        factor = factor <= 0f ? 0f : 1f;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
    }

    /// <summary>Plays the other way.</summary>
    public void Toggle() {
        direction = direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
        enabled = true;
    }
}

/// <summary>On a click it sends functionName with its own GameObject to target.</summary>
public class UIButtonMessage : MonoBehaviour {
    public GameObject target;
    public string functionName = "ButtonMessage";

    void OnClick() {
        if (enabled && target != null) target.SendMessage(functionName, gameObject);
    }
}

public static class NGUITools {
    /// <summary>A copy of the prefab under parent, at local z.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab, float z) {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0f, 0f, z);
        return go;
    }

    public static void Destroy(Object obj) {
        Object.Destroy(obj);
    }
}
