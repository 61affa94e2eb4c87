using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Escape or Space shows the quit prompt; pressing either again within 3 seconds quits.
/// </summary>
public class Quit : MonoBehaviour {

    bool isQuiting;
    public GameObject quitMessageGameObject;
    public Animator bar;

	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
    void Update() {

        //if and only if isquiting is True momento que fala deseja sair ou permanecer ele está True,
        // então recebe botão para escapar tbm
        if (isQuiting)
        {
            // Runs before the block below. The same key press that quits also shows the prompt
            // again and starts another timer.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
            {
                Application.Quit();
            }
        }

        //se apertar escape, habilita a tela de escapar
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
        {
            quitMessageGameObject.SetActive(true);
            isQuiting = true;
            bar.SetTrigger("Escaped");
            // Each press starts its own timer, and the first to end hides the prompt, even if a
            // later press has just shown it.
            StartCoroutine(QuitingTimer());
        }
    }

    /*Co-routines allow you to run your code designed, but will stop for a certain frame and wait a certain amount of time,
    then it will come back and continue where you left off. This is extremely useful for when we need to wait some amount of time,
    in this case, we want to wait for a few seconds to decide if the user actually wants to quit the game or not.*/
    IEnumerator QuitingTimer()
    {
        yield return new WaitForSeconds(3);
        //isQuiting becomes False, desabilita tela de escapar
        isQuiting = false;
        quitMessageGameObject.SetActive(false);
    }
}
