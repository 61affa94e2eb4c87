/*
 * Provides the hero's stepping for subclasses. Each Move method casts the step segment against
 * blockingLayer and then enemyLayer. A clear path moves the hero, fires a direction trigger, adds
 * 1 to GameManager.passos and 10 to Score. An enemy on the path is killed through Enemy.EnemyKill
 * for 100 points, but only while ready is true. Every successful move flips ready, so kills and
 * the step sound both depend on whether the count of moves so far is even or odd, and
 * SmoothMovement performs the motion over later frames.
 */
using System.Collections;
using UnityEngine;

public abstract class MovingObject : MonoBehaviour {

    public LayerMask blockingLayer;
    public LayerMask enemyLayer;
    public AudioSource sfx_atack;
    public AudioSource sfx_atack2;
    /// <summary>
    /// Static, so all instances share one reference; each Start overwrites it with its own
    /// Animator.
    /// </summary>
    private static Animator animator;
    private PolygonCollider2D boxCollider;
    private Rigidbody2D rb2d;
    private float inverseMoveTime;
    /// <summary>
    /// Lets a newer SmoothMovement run stop an older one that is still running.
    /// </summary>
    private int moveCount;
    public float moveTime = 0.1f;
    /// <summary>
    /// Flipped on every successful move; an enemy hit with ready false blocks the step.
    /// </summary>
    public bool ready = true;

    protected virtual void Start()
    {
        animator = GetComponent<Animator>();
        boxCollider = GetComponent<PolygonCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        inverseMoveTime = 1.5f / moveTime; //tempo vai levar para transição
        // The audio sources are created here, replacing any inspector assignment.
        sfx_atack = gameObject.AddComponent<AudioSource>();
        sfx_atack.clip = (AudioClip)Resources.Load("songs/atack");
        sfx_atack.loop = false;
        sfx_atack2 = gameObject.AddComponent<AudioSource>();
        sfx_atack2.clip = (AudioClip)Resources.Load("songs/atack2");
        sfx_atack2.loop = false;
    }

    /// <summary>
    /// Returns true only when the hero actually moves. For example, with ready true a step into an
    /// enemy kills it and sets ready false. A following step into an enemy then returns false and
    /// moves nothing, while a free step still goes through and sets ready back to true.
    /// </summary>
    protected bool MoveHeroDown(float xDir, float yDir, out RaycastHit2D hit)

    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xDir, yDir);
        boxCollider.enabled = false;
        // Disabling the own collider keeps the cast, which starts inside it, from hitting the
        // hero.
        hit = Physics2D.Linecast(start, end, blockingLayer);
        boxCollider.enabled = true;
        if (hit.transform == null)
        {
            boxCollider.enabled = false;
            hit = Physics2D.Linecast(start, end, enemyLayer);
            boxCollider.enabled = true;
            if (hit.transform == null)
            {
                // The step sound plays only on alternate moves, since ready flips below.
                if (ready)
                {
                    sfx_atack.Play();
                }
                animator.SetTrigger("Front");
                StartCoroutine(SmoothMovement(end));
                // Same as ready = !ready.
                ready = ready ? false : true;
                GameManager.instance.passos += 1;
                GameManager.instance.Score += 10;
                return true;
            }
            else
            {
                if (ready)
                {
                    sfx_atack2.Play();
                    animator.SetTrigger("Front");
                    StartCoroutine(SmoothMovement(end));
                    ready = ready ? false : true;
                    GameManager.instance.passos += 1;
                    GameManager.instance.Score += 100;
                    // hit holds the enemyLayer result here, so the enemy found on the segment is
                    // the one passed on.
                    Enemy.EnemyKill(hit);
                    return true;
                }
                
            }
            
        }
        // Reached when a wall is hit, or when an enemy is hit while ready is false.
        return false;
    }

    /// <summary>
    /// Same as MoveHeroDown, but it fires the Back trigger.
    /// </summary>
    protected bool MoveHeroUp(float xDir, float yDir, out RaycastHit2D hit)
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
                if (ready)
                {
                    sfx_atack.Play();
                }
                animator.SetTrigger("Back");
                StartCoroutine(SmoothMovement(end));
                ready = ready ? false : true;
                GameManager.instance.passos += 1;
                GameManager.instance.Score += 10;
                return true;
            } else
            {
                if (ready)
                {
                    sfx_atack2.Play();
                    animator.SetTrigger("Back");
                    StartCoroutine(SmoothMovement(end));
                    ready = ready ? false : true;
                    GameManager.instance.passos += 1;
                    GameManager.instance.Score += 100;
                    Enemy.EnemyKill(hit);
                    return true;
                } 
                
            }
            
        }
        return false;
    }

    /// <summary>
    /// Before stepping it sets the scale to (-1.5, 1.5, 0), but only when x is positive. It fires
    /// the Left trigger, the same trigger MoveHeroLeft uses.
    /// </summary>
    protected bool MoveHeroRight(float xDir, float yDir, out RaycastHit2D hit)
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
                if (ready)
                {
                    sfx_atack.Play();
                }
                if (transform.localScale.x > 0f)
                {
                    transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                }
                animator.SetTrigger("Left");
                StartCoroutine(SmoothMovement(end));
                ready = ready ? false : true;
                GameManager.instance.passos += 1;
                GameManager.instance.Score += 10;
                return true;
            } else
            {
                if (ready)
                {
                    sfx_atack2.Play();
                    if (transform.localScale.x > 0f)
                    {
                        transform.localScale = new Vector3(-1.5f, 1.5f, 0f);
                    }
                    animator.SetTrigger("Left");
                    StartCoroutine(SmoothMovement(end));
                    ready = ready ? false : true;
                    GameManager.instance.passos += 1;
                    GameManager.instance.Score += 100;
                    Enemy.EnemyKill(hit);
                    return true;
                }
                
            }
            
        }
        return false;
    }

    /// <summary>
    /// Mirror of MoveHeroRight, forcing a positive x scale instead.
    /// </summary>
    protected bool MoveHeroLeft(float xDir, float yDir, out RaycastHit2D hit)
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
                if (ready)
                {
                    sfx_atack.Play();
                }
                if (transform.localScale.x < 0f)
                {
                    transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                }
                animator.SetTrigger("Left");
                StartCoroutine(SmoothMovement(end));
                ready = ready ? false : true;
                GameManager.instance.passos += 1;
                GameManager.instance.Score += 10;
                return true;
            }
            else
            {
                if (ready)
                {
                    sfx_atack2.Play();
                    if (transform.localScale.x < 0f)
                    {
                        transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                    }
                    animator.SetTrigger("Left");
                    StartCoroutine(SmoothMovement(end));
                    ready = ready ? false : true;
                    GameManager.instance.passos += 1;
                    GameManager.instance.Score += 100;
                    Enemy.EnemyKill(hit);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same frame-by-frame easing as the enemy; a new move can start before this one ends, because
    /// nothing waits on it, and then this one stops and the newer one takes over.
    /// </summary>
    protected IEnumerator SmoothMovement(Vector3 end)
    {
        // Each run takes a new number. Once a later run increments moveCount, this loop's check
        // fails on its next pass and it exits. For example, run 3 is easing when run 4 starts, so
        // run 3 stops and run 4 continues from the current position.
        int move = ++moveCount;
        float sqrRemainingDistance = (transform.position - end).sqrMagnitude;
        while (sqrRemainingDistance > float.Epsilon && move == moveCount)
        {
            // The step per frame is inverseMoveTime * deltaTime; with moveTime 0.1 the speed is
            // 1.5 / 0.1 = 15 units per second.
            Vector3 newPosition = Vector3.MoveTowards(rb2d.position, end, inverseMoveTime * Time.deltaTime);
            rb2d.MovePosition(newPosition);
            sqrRemainingDistance = (transform.position - end).sqrMagnitude;
            yield return null;
        }
    }
}
