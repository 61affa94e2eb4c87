using UnityEngine;

public class RESETGAMECOUNT : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Sets the saved "Score" to 0 each time this object starts.
        PlayerPrefs.SetInt("Score", 0);
    }
}
