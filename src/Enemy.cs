/*
 * Runs one enemy on the board. On spawn it registers with GameManager and picks a facing, an
 * animation and an entry route from its position. GameManager.MoveEnemies calls MoveEnemy once per
 * enemy per turn: the first call only sets come, later calls repeat the entry route until one move
 * succeeds, and after that steps come from a scan, a chase of the Player-tagged object or a random
 * pick. Update keeps the sorting layer matched to height, and EnemyKill takes a hit enemy out of
 * the turn list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Enemy : MovingEnemy {


    /// <summary>
    /// Start plays index 0, so the array needs at least one clip.
    /// </summary>
    public AudioClip[] sfxnemy;
	/// <summary>
	/// Sorts the spawn point into localStart 1 to 5, which picks the entry route in MoveEnemy. y
	/// &gt; 2 gives 1, y &lt; -2.5 gives 4 on the right and 3 on the left, and the middle band
	/// gives 5 on the right and 2 on the left. For example, a spawn at (-3, 0) gets 2, a mirrored x
	/// scale and the Front trigger.
	/// </summary>
	protected override void Start () {
        AudioSource.PlayClipAtPoint(sfxnemy[0],transform.position,1);
		GameManager.instance.AddEnemyToList (this);
		animator = GetComponent<Animator> ();
		// Needs an object tagged Player in the scene, or the .transform access throws.
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		firstMoveDone = false;
		come = false;
		base.Start ();
		if (transform.position.y > 2f) {
			transform.localScale = new Vector3 (-1.5f, 1.5f, 0);
			animator.SetTrigger ("Front");
			localStart = 1;
		} else if (transform.position.y < -2.5f) {
			if(transform.position.x > 0){
				transform.localScale = new Vector3 (-1.5f, 1.5f, 0);
				animator.SetTrigger ("Back");
				localStart = 4;
			}else{
				transform.localScale = new Vector3 (1.5f, 1.5f, 0);
				animator.SetTrigger ("Back");
				localStart = 3;
			}
		}else if(transform.position.x > 0){
			transform.localScale = new Vector3 (1.5f, 1.5f, 0);
			animator.SetTrigger ("Front");
			localStart = 5;
		}else{
			transform.localScale = new Vector3 (-1.5f, 1.5f, 0);
			animator.SetTrigger ("Front");
			localStart = 2;
		}
	}
    /// <summary>
    /// Checks height bands from both extremes inward, so higher positions get lower-numbered layer
    /// names. At y = 1.0 every test before y &gt; 0.8 fails, so the layer is 3.
    /// </summary>
    void Update(){
        if (transform.position.y > 2.5f){
            GetComponent<SpriteRenderer>().sortingLayerName = "1";
        }else if(transform.position.y < -2.86f){
            GetComponent<SpriteRenderer>().sortingLayerName = "9";
        }else if (transform.position.y > 1.5f){
            GetComponent<SpriteRenderer>().sortingLayerName = "2";
        }else if(transform.position.y < -2.15f){
            GetComponent<SpriteRenderer>().sortingLayerName = "8";
        }else if (transform.position.y > 0.8f){
            GetComponent<SpriteRenderer>().sortingLayerName = "3";
        }else if(transform.position.y < -1.4f){
            GetComponent<SpriteRenderer>().sortingLayerName = "7";
        }else if (transform.position.y > 0.1f){
            GetComponent<SpriteRenderer>().sortingLayerName = "4";
        }else if(transform.position.y < -0.67f){
            GetComponent<SpriteRenderer>().sortingLayerName = "6";
        }else{
            GetComponent<SpriteRenderer>().sortingLayerName = "5";
        }
    }
	/// <summary>
	/// These are static, so every Enemy shares one Animator and one target, and each Start
	/// reassigns them.
	/// </summary>
	private static Animator animator;
	private static Transform target;
	/// <summary>
	/// Until an entry move succeeds, each MoveEnemy call after the first retries the entry route.
	/// </summary>
	private bool firstMoveDone;
	private int localStart;
	/// <summary>
	/// The first MoveEnemy call only flips this and returns true, so a new enemy waits out one
	/// turn.
	/// </summary>
	private bool come;

	/// <summary>
	/// The collider's object needs Enemy, Animator and PolygonCollider2D components. Leaving the
	/// list stops MoveEnemies from calling it, and a disabled collider is ignored by later
	/// raycasts.
	/// </summary>
	public static void EnemyKill(RaycastHit2D hit){
		GameManager.instance.RemoveFromList (hit.collider.gameObject.GetComponent<Enemy> ());
		hit.collider.gameObject.GetComponent<Animator>().SetTrigger("die");
		hit.collider.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
	}
	public bool MoveEnemy () {
		
		if(come == false){
			come = true;
			return true;
		}else{
			float x = 0;
			float y = 0;
			RaycastHit2D hit;
			int contador = 1;
			// Offsets where TryGetPlay is true are tried first, then the same offsets as plain
			// moves in reverse order. A success sets firstMoveDone and returns; if all fail,
			// control drops into the step logic below.
			if(firstMoveDone == false){
				switch(localStart){
				case 1: 
					x = 1;
					y = -1.805f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveDown(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					x = 2.32f;
					y = -1.055f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveDown(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					if(FirstMoveDown(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					x = 1;
					y = -1.805f;
					if(FirstMoveDown(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					break;
				case 2:
					x = 1.74f;
					y = 1.465f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					y = -1.535f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveDown(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					y = -0.035f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveDown(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					if(FirstMoveDown(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					y = -1.535f;
					if(FirstMoveDown(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					y = 1.465f;
					if(FirstMoveUp(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					break;
				case 3:
					x = -0.25f;
					y = 2.305f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,1);
						firstMoveDone = true;
						return true;
					}
					x = 2.32f;
					y = 0.805f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					x = 1.07f;
					y = 1.555f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					if(FirstMoveUp(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					x = 2.32f;
					y = 0.805f;
					if(FirstMoveUp(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					x = -0.25f;
					y = 2.305f;
					if(FirstMoveUp(x,y,out hit,1)){
						firstMoveDone = true;
						return true;	
					}
					break;
				case 4:
					x = -2.38f;
					y = 0.805f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,1);
						firstMoveDone = true;
						return true;
					}
					x = 0.26f;
					y = 2.305f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,2);
						firstMoveDone = true;
						return true;
					}
					x = -1.06f;
					y = 1.555f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,1);
						firstMoveDone = true;
						return true;
					}
					if(FirstMoveUp(x,y,out hit,1)){
						firstMoveDone = true;
						return true;	
					}
					x = 0.26f;
					y = 2.305f;
					if(FirstMoveUp(x,y,out hit,2)){
						firstMoveDone = true;
						return true;	
					}
					x = -2.38f;
					y = 0.805f;
					if(FirstMoveUp(x,y,out hit,1)){
						firstMoveDone = true;
						return true;	
					}
					break;
				case 5:
					x = -1.83f;
					y = 1.465f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveUp(x,y,out hit,1);
						firstMoveDone = true;
						return true;
					}
					y = -1.535f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveDown(x,y,out hit,1);
						firstMoveDone = true;
						return true;
					}
					y = -0.035f;
					if(TryGetPlay(x,y,out hit)){
						FirstMoveDown(x,y,out hit,1);
						firstMoveDone = true;
						return true;
					}
					if(FirstMoveDown(x,y,out hit,1)){
						firstMoveDone = true;
						return true;	
					}
					y = -1.535f;
					if(FirstMoveDown(x,y,out hit,1)){
						firstMoveDone = true;
						return true;	
					}
					y = 1.465f;
					if(FirstMoveUp(x,y,out hit,1)){
						firstMoveDone = true;
						return true;	
					}
					break;

				}
			}

			// Integer Random.Range excludes the upper bound, so it yields 1 to 100 and this branch
			// runs 49 times in 100. It scans six offsets, each about 1.5 units long (1.32² + 0.75²
			// ≈ 1.5²). Setting contador to 7 ends the scan at the first offset where TryGetPlay is
			// true, but the chase roll below still runs.
			if(Random.Range(1,101) < 50){
				for(contador = 1; contador < 7; contador++){
					switch (contador) {
					case 1: 
						x = -1.32f;
						y = 0.75f;
						if(TryGetPlay(x,y,out hit)){
							MoveEnemyUp(x,y,out hit,1);
							contador = 7;
						}
						break;
					case 2: 
						x = 0;
						y = 1.5f;
						if(TryGetPlay(x,y,out hit)){
							MoveEnemyUp(x,y,out hit,0);
							contador = 7;
						}
						break;
					case 3: 
						x = 1.32f;
						y = 0.75f;
						if(TryGetPlay(x,y,out hit)){
							MoveEnemyUp(x,y,out hit,2);
							contador = 7;
						}
						break;
					case 4: 
						x = -1.32f;
						y = -0.75f;
						if(TryGetPlay(x,y,out hit)){
							MoveEnemyDown(x,y,out hit,1);
							contador = 7;
						}
						break;
					case 5: 
						x = 0;
						y = -1.5f;
						if(TryGetPlay(x,y,out hit)){
							MoveEnemyDown(x,y,out hit,0);
							contador = 7;
						}
						break;
					case 6: 
						x = 1.32f;
						y = -0.75f;
						if(TryGetPlay(x,y,out hit)){
							MoveEnemyDown(x,y,out hit,2);
							contador = 7;
						}
						break;
					}

				}
			}
			// This is an independent 49-in-100 chase roll. A target more than 0.6 units to either
			// side gets a diagonal step toward it. If that fails, or the target is within 0.6
			// horizontally, a vertical step is tried.
			if (Random.Range (1, 101) < 50) {
				if (target.position.x > transform.position.x + 0.6f) {
					if (target.position.y > transform.position.y) {
						if (MoveEnemyUp (1.32f, 0.75f, out hit,2)) {
							return true;
						}
					} else {
						if (MoveEnemyDown (1.32f, -0.75f, out hit, 2)) {
							return true;
						}
					}
				} else if(target.position.x < transform.position.x - 0.6f){
					if (target.position.y > transform.position.y) {
						if (MoveEnemyUp (-1.32f, 0.75f, out hit, 1)) {
							return true;
						}
					} else {
						if (MoveEnemyDown (-1.32f, -0.75f, out hit, 1)) {
							return true;
						}
					}
				}
				if (target.position.y > transform.position.y) {
					if (MoveEnemyUp (0, 1.5f, out hit, 0)) {
						return true;
					}	
				} else {
					if (MoveEnemyDown (0, -1.5f, out hit, 0)) {
						return true;
					}	
				}	
			} else {
				// contador is still 1 only when the scan branch was skipped; after a scan it is at
				// least 7, so this loop doesn't run. Up to six random directions, repeats
				// possible, are tried until one move reports success.
				for(; contador < 7; contador++){
					switch (Random.Range (1, 7)) {
					case 1: 
						x = -1.32f;
						y = 0.75f;
						if(MoveEnemyUp (x, y, out hit, 1)){
							contador = 7;
						}
						break;
					case 2: 
						x = 0;
						y = 1.5f;
						if(MoveEnemyUp (x, y, out hit, 0)){
							contador = 7;
						}
						break;
					case 3: 
						x = 1.32f;
						y = 0.75f;
						if(MoveEnemyUp (x, y, out hit, 2)){
							contador = 7;
						}
						break;
					case 4: 
						x = -1.32f;
						y = -0.75f;
						if(MoveEnemyDown (x, y, out hit, 1)){
							contador = 7;
						}
						break;
					case 5: 
						x = 0;
						y = -1.5f;
						if(MoveEnemyDown (x, y, out hit, 0)){
							contador = 7;
						}
						break;
					case 6: 
						x = 1.32f;
						y = -0.75f;
						if(MoveEnemyDown (x, y, out hit, 2)){
							contador = 7;
						}
						break;
					}
				}
			}
		}
		// MoveEnemies ignores this result.
		return false;
	}
}
