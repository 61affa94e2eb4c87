/*
 * Moves an enemy one step at a time and ends the game when a step reaches the player. Each Move
 * method casts a line along the step, one layer mask at a time, and stops at the first mask that
 * reports a hit. A clear path, or the player on the path, starts SmoothMovement toward the end
 * point and returns true; a blocking hit returns false and leaves the enemy in place. The lado
 * argument sets facing through the sign of the x scale, and the audio sources created in Start are
 * played when the player is caught.
 */
using System.Collections;
using UnityEngine;

public class MovingEnemy : MonoBehaviour {
    /// <summary>
    /// Only MoveEnemyUp and MoveEnemyDown test this mask; the FirstMove pair checks only enemies
    /// and the player.
    /// </summary>
    public LayerMask blockingLayer;
    public LayerMask enemyLayer;
    public LayerMask PlayerLayer;
    private Animator animator;
    private PolygonCollider2D boxCollider;
    private Rigidbody2D rb2d;
    /// <summary>
    /// Speed in units per second, set in Start as 1.5 / moveTime; with the default 0.1 that is 15,
    /// so a 1.5-unit step takes about 0.1 s.
    /// </summary>
    private float inverseMoveTime;
    public AudioSource sfx_kill;
    public float moveTime = 0.1f;
    public AudioSource sfx_endgame;

    // Use this for initialization
    protected virtual void Start () {
		animator = GetComponent<Animator>();
        boxCollider = GetComponent<PolygonCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        inverseMoveTime = 1.5f / moveTime;
        // The audio sources are added at run time, so anything assigned to these public fields in
        // the inspector is replaced. The kill clip plays once and the game-over clip loops.
        sfx_kill = gameObject.AddComponent<AudioSource>();
        sfx_kill.clip = (AudioClip)Resources.Load("songs/zombdie");
        sfx_kill.loop = false;
        sfx_endgame = gameObject.AddComponent<AudioSource>();
        sfx_endgame.clip = (AudioClip)Resources.Load("songs/gameover");
        sfx_endgame.loop = true;
        // Keeps the looping clip silent until a move reaches the player.
        sfx_endgame.Stop();
    }
	
	/// <summary>
	/// Moves without checking blockingLayer, so only another enemy on the segment stops it. lado 2
	/// sets a positive x scale, lado 1 a negative one, and any other value keeps the current
	/// facing. A blocked step returns false with hit on the enemy. A step whose path holds the
	/// player still moves, then plays both sounds and sets the tagged player's life to 0.
	/// </summary>
	protected bool FirstMoveUp (float xDir, float yDir, out RaycastHit2D hit, int lado)
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xDir, yDir);
        // The own collider is switched off around each cast so the line, which starts inside it,
        // does not report this enemy.
        boxCollider.enabled = false;
        hit = Physics2D.Linecast(start, end, enemyLayer);
        boxCollider.enabled = true;
        if (hit.transform == null)
        {
            boxCollider.enabled = false;
            hit = Physics2D.Linecast(start, end, PlayerLayer);
            boxCollider.enabled = true;
            if (hit.transform == null)
            {
                if (lado == 2)
                {
                    transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                } else if (lado == 1)
                {
                    transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                }
                // The coroutine runs over later frames and the method returns at once, so the
                // enemy has not yet arrived when true comes back.
                StartCoroutine(SmoothMovement(end));
                return true;
            } else
            {
                if (lado == 2)
                {
                    transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                } else if (lado == 1)
                {
                    transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                }
                StartCoroutine(SmoothMovement(end));
                sfx_kill.Play();
                sfx_endgame.Play();
                // Player.Update ignores input once life is below 1, so this ends play; the step
                // toward the player has already started.
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().life = 0;
                return true;
            }
        }
        return false;
	}

    /// <summary>
    /// Matches FirstMoveUp branch for branch.
    /// </summary>
    protected bool FirstMoveDown(float xDir, float yDir, out RaycastHit2D hit, int lado)
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xDir, yDir);
        boxCollider.enabled = false;
        hit = Physics2D.Linecast(start, end, enemyLayer);
        boxCollider.enabled = true;
        if (hit.transform == null)
        {
            boxCollider.enabled = false;
            hit = Physics2D.Linecast(start, end, PlayerLayer);
            boxCollider.enabled = true;
            if (hit.transform == null)
            {
                if (lado == 2)
                {
                    transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                }
                else if (lado == 1)
                {
                    transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                }
                StartCoroutine(SmoothMovement(end));
                return true;
            }
            else
            {
                if (lado == 2)
                {
                    transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                }
                else if (lado == 1)
                {
                    transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                }
                StartCoroutine(SmoothMovement(end));
                sfx_kill.Play();
                sfx_endgame.Play();
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().life = 0;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only reports whether the player lies on the segment; it neither moves nor changes facing.
    /// </summary>
    protected bool TryGetPlay(float xDir, float yDir, out RaycastHit2D hit)
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xDir, yDir);
        boxCollider.enabled = false;
        hit = Physics2D.Linecast(start, end, PlayerLayer);
        boxCollider.enabled = true;
        if (hit.transform != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Casts against blockingLayer, then enemyLayer, then PlayerLayer. A wall or an enemy returns
    /// false with hit on it. A clear path or the player moves the enemy with the Back trigger, and
    /// the player case also ends the game as in FirstMoveUp.
    /// </summary>
    protected bool MoveEnemyUp(float xDir, float yDir, out RaycastHit2D hit, int lado)
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xDir, yDir);
        boxCollider.enabled = false;
        hit = Physics2D.Linecast(start, end, blockingLayer);
        boxCollider.enabled = true;
        if (hit.transform == null)
        {
            boxCollider.enabled = false;
            hit = Physics2D.Linecast(start, end, enemyLayer);
            boxCollider.enabled = true;
            if (hit.transform == null)
            {
                boxCollider.enabled = false;
                hit = Physics2D.Linecast(start, end, PlayerLayer);
                boxCollider.enabled = true;
                if (hit.transform == null)
                {
                    if (lado == 2)
                    {
                        transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                    } else if (lado == 1)
                    {
                        transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                    }
                    animator.SetTrigger("Back");
                    StartCoroutine(SmoothMovement(end));
                    return true;
                } else
                {
                    if (lado == 2)
                    {
                        transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                    } else if (lado == 1)
                    {
                        transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                    }
                    animator.SetTrigger("Back");
                    StartCoroutine(SmoothMovement(end));
                    sfx_kill.Play();
                    sfx_endgame.Play();
                    GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().life = 0;
                    return true;
                }
            }
            // Reached when another enemy is on the segment.
            return false;
        }
        // Reached when a blockingLayer collider is on the segment.
        return false;
    }

    /// <summary>
    /// Mirror of MoveEnemyUp that fires the Front trigger instead of Back.
    /// </summary>
    protected bool MoveEnemyDown(float xDir, float yDir, out RaycastHit2D hit, int lado)
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xDir, yDir);
        boxCollider.enabled = false;
        hit = Physics2D.Linecast(start, end, blockingLayer);
        boxCollider.enabled = true;
        if (hit.transform == null)
        {
            boxCollider.enabled = false;
            hit = Physics2D.Linecast(start, end, enemyLayer);
            boxCollider.enabled = true;
            if (hit.transform == null)
            {
                boxCollider.enabled = false;
                hit = Physics2D.Linecast(start, end, PlayerLayer);
                boxCollider.enabled = true;
                if (hit.transform == null)
                {
                    if (lado == 2)
                    {
                        transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                    }
                    else if (lado == 1)
                    {
                        transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                    }
                    animator.SetTrigger("Front");
                    StartCoroutine(SmoothMovement(end));
                    return true;
                }
                else
                {
                    if (lado == 2)
                    {
                        transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                    }
                    else if (lado == 1)
                    {
                        transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                    }
                    animator.SetTrigger("Front");
                    StartCoroutine(SmoothMovement(end));
                    sfx_kill.Play();
                    sfx_endgame.Play();
                    GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().life = 0;
                    return true;
                }
            }
            return false;
        }

        return false;
    }

    protected IEnumerator SmoothMovement(Vector3 end)
    {
        // Each frame it moves by at most inverseMoveTime * deltaTime through the rigidbody; at 15
        // units/s and 60 fps that is 0.25 units per frame. MoveTowards lands exactly on end once
        // the remaining distance fits in one step, and then the squared distance drops to
        // float.Epsilon or below and the loop ends.
        float sqrRemainingDistance = (transform.position - end).sqrMagnitude;
        while (sqrRemainingDistance > float.Epsilon)
        {
            Vector3 newPosition = Vector3.MoveTowards(rb2d.position, end, inverseMoveTime * Time.deltaTime);
            rb2d.MovePosition(newPosition);
            sqrRemainingDistance = (transform.position - end).sqrMagnitude;
            yield return null;
        }
    }
}
