using UnityEngine;

/// <summary>
/// About panel. Escape or its "Close" button destroys it and shows the game menu again.
/// </summary>
public class GameInfo : MonoBehaviour {

    // Use this for initialization
    void Awake() {
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            Close();
        }
    }


    void ButtonMessage(GameObject obj) {
        switch (obj.name) {
            case "Close": this.Close();
                break;
        }
    }

    void Close() {
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
    }


}
