/*
 * Keeps the single game manager. Awake finds the HUD and game-over objects, and Start shows a
 * banner and restores the saved score. Once playerTurn is false, Update starts MoveEnemies, which
 * steps each registered Enemy in list order and then hands the turn back. GameOver shows the
 * game-over canvas and saves the scores.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameManager : MonoBehaviour {	
    public int passos;
	public bool gatilhoCaqui;
	public bool gatilhoEnemy;
	public int Score;
    private Text BestScore;
	private GameObject BestScoreText;
	private Text ScoreText;  
    private GameObject GameOverImage;
    private bool doingSetup;
    private int level = 10;
	private GameObject fader1;
	private GameObject fader2;
	private GameObject GameOverCanva;
	private Text Continues;
	private Button btnContinues;

	public static GameManager instance = null;
	public float LevelStartDellay = .5f; 
	public float turnDellay = .1f;       
	public bool playerTurn = true;
	private List<Enemy> enemies;           
	private bool enemiesMoving;
           

	/// <summary>
	/// A second GameManager destroys its own object, so instance keeps pointing at the first one.
	/// </summary>
	void Awake(){
		if (instance == null) {
			instance = this;
		} else {
			if(instance != this){
				Destroy (gameObject);
			}		
		}
		doingSetup = false;
		enemies = new List<Enemy> ();
		level = 9;
		GameOverImage = GameObject.Find ("LevelImage");
		fader1 = GameObject.Find ("Imgbar01");
		fader2 = GameObject.Find ("Imgbar02");
		GameOverImage.SetActive (false);
        ScoreText = GameObject.Find("ScoreText").GetComponent<Text>();
        BestScore = GameObject.Find("txtBestScore").GetComponent<Text>();
		GameOverCanva = GameObject.Find("CanvaGameOver");
        Continues = GameObject.Find("txtContinue").GetComponent<Text>();
        btnContinues = GameObject.Find("txtContinue").GetComponent<Button>();
        GameOverCanva.SetActive(false);
        gatilhoCaqui = true;
        doingSetup = true;

	}	

	void Start(){
        string key = "YOUR_APPODEAL_APP_KEY";

        AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();

        AppodealAds.Unity.Api.Appodeal.initialize(key, AppodealAds.Unity.Api.Appodeal.BANNER);
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_TOP);

        // ContScore carries the score into a continued game, and GetInt returns 0 when it is
        // unset.
        Score = PlayerPrefs.GetInt("ContScore");
		if (PlayerPrefs.GetInt ("Idioma") == 1) {
			ScoreText.text = "Pontos : " +Score.ToString() + " ";
		} else {
			ScoreText.text = "Score : " +Score.ToString() + " ";
		}
	}
    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            AppodealAds.Unity.Api.Appodeal.onResume();
        }
    }
    void Update() {
        // GameOver is scheduled after LevelStartDellay seconds on each frame the Player's life is
        // 0.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().life == 0)
        {
            Invoke("GameOver", LevelStartDellay);
        }
		if (doingSetup) {
			if (PlayerPrefs.GetInt ("Idioma") == 1) {
				ScoreText.text = "Pontos : " + Score.ToString () + " ";
			} else {
				ScoreText.text = "Score : " + Score.ToString () + " ";
			}
		}
        // These run in ascending order, so the last match wins. For example, Score 6000 passes
        // 1000 and 5000 and gives level 5, which lowers the passos needed to set gatilhoEnemy.
        if (Score > 1000)
        {
            level = 7;
        }
        if (Score > 5000)
        {
            level = 5;
        }
        if (Score > 8000)
        {
            level = 4;
        }
        if (Score > 13000)
        {
            level = 3;
        }
        if (Score > 17000)
        {
            level = 2;
        }
        // Enemies move only when it isn't the player's turn, no MoveEnemies coroutine is running
        // and doingSetup is true. GameOver clears doingSetup.
        if(playerTurn || enemiesMoving || !doingSetup){
	          return;
		}		
		StartCoroutine (MoveEnemies ());
        if(passos>level){
            gatilhoEnemy = true;
        }
   }
	public void GameOver(){
        AppodealAds.Unity.Api.Appodeal.hide(AppodealAds.Unity.Api.Appodeal.BANNER);
        if (PlayerPrefs.GetInt("Idioma") == 1)
        {
            Continues.text = "Continuar: " + PlayerPrefs.GetInt("Continues").ToString();
        }
        else
        {
            Continues.text = "Continues: " + PlayerPrefs.GetInt("Continues").ToString();
        }
		// LoadContinue spends the only continue, so this disables the button at the next game
		// over.
		if (PlayerPrefs.GetInt ("Continues") == 0) {
			btnContinues.interactable = false;
		}
        GameOverCanva.SetActive(true);
		doingSetup = false;
		GameOverImage.SetActive(true);
		GameOverImage.GetComponent<Animator>().SetTrigger("GameOver");
		fader1.GetComponent<Animator> ().SetTrigger ("GameOver");
		fader2.GetComponent<Animator> ().SetTrigger ("GameOver");
		if (Score > PlayerPrefs.GetInt ("BestScore")) {
			PlayerPrefs.SetInt("BestScore",Score);
		}
		// Start restores this score when a continue reloads the scene, and LoadLevel1 resets it.
		PlayerPrefs.SetInt ("ContScore", Score);
		if (PlayerPrefs.GetInt ("Idioma") == 1) {
			BestScore.text = "Maior Pontuação " + PlayerPrefs.GetInt("BestScore").ToString () + " ";
		} else {
			BestScore.text = "Best Score "+ PlayerPrefs.GetInt ("BestScore").ToString () +" ";
		}
	}
	public void AddEnemyToList(Enemy script){
		enemies.Add (script);
	}
	public void RemoveFromList(Enemy script){
		enemies.Remove (script);
	}
	/// <summary>
	/// enemiesMoving is set first so Update can't start a second coroutine. With three enemies and
	/// turnDellay 0.1 a turn lasts about 0.4 s.
	/// </summary>
	IEnumerator MoveEnemies() {
		enemiesMoving = true;
		yield return new WaitForSeconds(turnDellay);
		if (enemies.Count == 0) {
			yield return new WaitForSeconds (turnDellay);	
		} else {
			for (int i = 0; i < enemies.Count; i++) {
				enemies [i].MoveEnemy ();
				yield return new WaitForSeconds (turnDellay);
			}
		}
		playerTurn = true;
		enemiesMoving = false;
	}
}
