/*
 * Runs the main menu by routing button names to screens. Each navigation button destroys the menu
 * first and then asks UIManager for the next screen. Escape quits at once without saving, while
 * ExitGame writes game data and UIManager data before it quits.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
   
    // Use this for initialization
    void Awake() {
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    void ButtonMessage(GameObject obj) {
        switch (obj.name) {
            case "StartGame": 
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameLevel();
                break;
            case "SetAnOption": 
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameSetting();
                break;
            case "Help": 
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameHelp();
                break;
            case "About":
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameInfo();
                break;
            case "ExitGame": 
                GameData.Instance.WriteUserData();
                UIManager.SaveData();
                Application.Quit();
                break;
        }
    }
}
