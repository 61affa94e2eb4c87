/*
 * Resets the saved score and continue count, then opens the menu for the saved Idioma. Any value
 * besides 1 or 2, including the unset default 0, stays on this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IdiomaVerify : MonoBehaviour
{
    public Animator animfade;
    public Image imgfade;
    void Start()
    {

        PlayerPrefs.SetInt("ContScore", 0);
        PlayerPrefs.SetInt("Continues", 1);
        switch (PlayerPrefs.GetInt("Idioma"))
        {
            case 2:
                SceneManager.LoadScene("mainScene");
                break;
            case 1:
                SceneManager.LoadScene("mainScenept");
                break;
        }

    }

    void Update()
    {
    }
}
