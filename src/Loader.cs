/*
 * Creates the GameManager prefab only when no instance exists yet.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
	public GameObject gameManager;
    public AudioClip[] sfxs;

    void Awake () {

		if (GameManager.instance == null) {
			Instantiate (gameManager);

		}
	}
}
