/*
 * Hides two tutorial panels, both at start once BestScore exceeds 50, or one each through the
 * public methods, and destroys each three seconds later.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
    public GameObject tut1;
    public GameObject tut2;
    // Use this for initialization
    public void Start () {
        if (PlayerPrefs.GetInt("BestScore") > 50)
        {
            tut2.SetActive(false);
            tut1.SetActive(false);
            Destroy(tut1, 3);
            Destroy(tut2, 3);
        }
    }

    public void onetotwo() {
        tut1.SetActive(false);
        Destroy(tut1, 3);
    }


    public void exittut()
    {
        tut2.SetActive(false);
        Destroy(tut2, 3);
    }

}
