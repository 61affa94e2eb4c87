using UnityEngine;

public class RESETGAMECOUNT : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Clears the carried score that GameManager.Start reads, each time this object starts.
        PlayerPrefs.SetInt("ContScore", 0);
    }
}
