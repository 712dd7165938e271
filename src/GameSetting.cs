/*
 * A settings panel: Awake copies the saved sound and music volumes into its two sliders, and each
 * slider forwards a change through SoundChange or MusicChange to UIManager. The panel closes on
 * its Close button or on Escape. Closing destroys the panel and asks UIManager to show the main
 * menu again.
 */
using UnityEngine;

public class GameSetting : MonoBehaviour {
    public UISlider[] slider;

    // Use this for initialization
    void Awake() {
        slider[0].sliderValue = UserData.Instance.user_setting.sound_volume;
        slider[1].sliderValue = UserData.Instance.user_setting.music_volume;
    }

    void SoundChange(float val) {
        UIManager.UIManagerScript.SoundChange(val);
    }

    void MusicChange(float val) {
        UIManager.UIManagerScript.MusicChange(val);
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
