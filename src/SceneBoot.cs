/*
 * Boot-screen component that starts the music. Each mode button writes the MODE_OK property and
 * the stereo choice, then starts the next scene 0.1 s later. requestBootScreen removes MODE_OK.
 */
using UnityEngine;

public class SceneBoot : MonoBehaviour {

    private UITextControl _text;

    void Awake() {
        // Found in Awake so that both handlers can write to it.
        _text = GameObject.Find("HeaderText2").GetComponent<UITextControl>();
    }

    void Start() {
        MusicControl.play();
    }

    public void basic3d() {
        _text.setText("Now loading...");
        GameSettings.setProperty("MODE_OK", true);
        GameSettings.setStereorender(false);
        SceneUtils.instance.runIn(0.1f, APIGateway.UnityStartNextScene);
    }
    public void sbs() {
        _text.setText("Now loading...");
        GameSettings.setProperty("MODE_OK", true);
        GameSettings.setStereorender(true);
        SceneUtils.instance.runIn(0.1f, APIGateway.UnityStartNextScene);
    }

    public static void requestBootScreen() {
        GameSettings.removeProperty("MODE_OK");
    }

}
