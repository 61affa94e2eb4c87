/*
 * Buttons call these methods to change scenes through Fade. Some of them also show Appodeal ads
 * and reset or spend the saved score and continue count. The pt variants load the scenes used with
 * Idioma 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour{
	public Animator animfade;
	public Image imgfade;
    public void Start(){
        string key = "YOUR_APPODEAL_APP_KEY";

        AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();

        AppodealAds.Unity.Api.Appodeal.initialize(key, AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
        AppodealAds.Unity.Api.Appodeal.initialize(key, AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
    }
    public void LoadLevel1(){
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
        // GameManager.instance must exist here. Resetting ContScore makes GameManager.Start show
        // 0.
        GameManager.instance.Score = 0;
		PlayerPrefs.SetInt ("ContScore", 0);
		PlayerPrefs.SetInt ("Continues", 1);
		StartCoroutine (Fade ("Scene_Base"));
	}
	public void LoadLevel1pt(){
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
        GameManager.instance.Score = 0;
		PlayerPrefs.SetInt ("ContScore", 0);
		PlayerPrefs.SetInt ("Continues", 1);
		StartCoroutine (Fade ("Scene_Basept"));
	}
	public void LoadContinue(){
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
        // Spends the continue and leaves ContScore as GameOver saved it, so the score carries
        // over.
        PlayerPrefs.SetInt ("Continues", 0);
		StartCoroutine (Fade ("Scene_Base"));
	}
	public void LoadContinuept(){
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
        PlayerPrefs.SetInt ("Continues", 0);
		StartCoroutine (Fade ("Scene_Basept"));
	}
    public void LoadLevel0(){
		StartCoroutine (Fade ("Scene_Base"));
	}
	public void LoadLevel0pt(){
		StartCoroutine (Fade ("Scene_Basept"));
	}
	public void LoadLevelAbout(){
		StartCoroutine (Fade ("Scene_About"));
	}
	public void LoadLevelAboutpt(){
		StartCoroutine (Fade ("Scene_Aboutpt"));
	}
	public void LoadLevelMain(){
		PlayerPrefs.SetInt ("Idioma", 2);		
		StartCoroutine (Fade ("mainScene"));	
	}
	public void LoadLevelMainpt(){
		PlayerPrefs.SetInt ("Idioma", 1);
		StartCoroutine (Fade ("mainScenept"));
	}
	public void LoadLevelChangeIdioma(){
		// Idioma 0 matches no case in IdiomaVerify, so that scene stays open for a new choice.
		PlayerPrefs.SetInt ("Idioma", 0);
		StartCoroutine(Fade("Idioma"));
	}

	/// <summary>
	/// The scene loads only once the image alpha is exactly 1, so the fade animation must end fully
	/// opaque.
	/// </summary>
	IEnumerator Fade(string scene){
		animfade.SetBool ("Fade", true);
		yield return new WaitUntil (() => imgfade.color.a == 1);
		SceneManager.LoadScene(scene);
    }
}
