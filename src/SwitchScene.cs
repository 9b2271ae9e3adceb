using UnityEngine;
using UnityEngine.SceneManagement;


public class SwitchScene : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }
    /// <summary>
    /// The level name must be a scene included in the build, or loading fails.
    /// </summary>
    public void switchScene(string level)
    {
        SceneManager.LoadScene(level);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
