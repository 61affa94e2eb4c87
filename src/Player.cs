/*
 * Drives the hero every frame. It first picks a sprite sorting layer from its y position. Then,
 * while it is the player's turn and life is at least 1, it turns keypad 4 to 9 or a
 * GetTouch.movedir code into one of the inherited Move calls with a fixed step. A successful move
 * plays a clip and hands the turn away by clearing GameManager.playerTurn. Touching an Item adds
 * points and raises the flag that Respaw uses to spawn more fruit.
 */
using UnityEngine;

public class Player : MovingObject
{
    public AudioClip[] sfxyer;
    private int score;
    /// <summary>
    /// Set to 1 in Start; MovingEnemy sets it to 0 when an enemy's step reaches the player.
    /// </summary>
    public int life;
    public int pointsPerFood = 50;
    public int pointsPerFeet = 10;

    protected override void Start()
    {
        score = GameManager.instance.Score;
        life = 1;
        // ready is reset after base.Start so the first move is allowed to kill.
        base.Start();
        ready = true;
    }

    /// <summary>
    /// Keeps the score reached when the object is disabled; the global score, which moves and fruit
    /// add to, is left as it is.
    /// </summary>
    private void OnDisable()
    {
        score = GameManager.instance.Score;
    }

    private void Update()
    {
        // Bands are tested from the outside in, alternating top and bottom. For example, y = 2.0
        // fails > 2.5 and < -2.86 but passes > 1.5, giving layer "2"; y = 0 passes none of the
        // tests and gets "5".
        if (transform.position.y > 2.5f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "1";
        } else if (transform.position.y < -2.86f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "9";
        }
        else if (transform.position.y > 1.5f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "2";
        }
        else if (transform.position.y < -2.15f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "8";
        }
        else if (transform.position.y > 0.8f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "3";
        }
        else if (transform.position.y < -1.4f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "7";
        }
        else if (transform.position.y > 0.1f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "4";
        } else if (transform.position.y < -0.67f)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "6";
        } else
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "5";
        }


        // Sorting updates even while input is ignored, so the layer keeps up with a step that is
        // still easing in.
        if (!GameManager.instance.playerTurn || life < 1) return;
        RaycastHit2D hit;
        // Steps are 1.5 units vertically or (±1.32, ±0.75) diagonally, which is about 1.52 units
        // long.
        if (Input.GetKeyDown(KeyCode.Keypad7) || GetTouch.movedir == 7)
        {
            if (MoveHeroUp(-1.32f, 0.75f, out hit))
            {
                AudioSource.PlayClipAtPoint(sfxyer[0], transform.position);
                // The turn passes only on success; a blocked move leaves playerTurn set.
                GameManager.instance.playerTurn = false;
            }
            // The touch code is cleared whether or not the move succeeded, so one swipe yields at
            // most one attempt.
            GetTouch.movedir = 0;
        }

        if (Input.GetKeyDown(KeyCode.Keypad8) || GetTouch.movedir == 8)
        {
            if (MoveHeroUp(0f, 1.5f, out hit))
            {
                AudioSource.PlayClipAtPoint(sfxyer[0], transform.position);
                GameManager.instance.playerTurn = false;
            }
            GetTouch.movedir = 0;
        }

        if (Input.GetKeyDown(KeyCode.Keypad9) || GetTouch.movedir == 9)
        {

            if (MoveHeroUp(1.32f, 0.75f, out hit))
            {
                AudioSource.PlayClipAtPoint(sfxyer[0], transform.position);
                GameManager.instance.playerTurn = false;
            }
            GetTouch.movedir = 0;
        }


        if (Input.GetKeyDown(KeyCode.Keypad4) || GetTouch.movedir == 4)
        {
            if (MoveHeroLeft(-1.32f, -0.75f, out hit))
            {
                AudioSource.PlayClipAtPoint(sfxyer[0], transform.position);
                GameManager.instance.playerTurn = false;
            }
            GetTouch.movedir = 0;
        }

        if (Input.GetKeyDown(KeyCode.Keypad5) || GetTouch.movedir == 5)
        {
            if (MoveHeroDown(0f, -1.5f, out hit))
            {
                AudioSource.PlayClipAtPoint(sfxyer[0], transform.position);
                GameManager.instance.playerTurn = false;
            }
            GetTouch.movedir = 0;
        }

        if (Input.GetKeyDown(KeyCode.Keypad6) || GetTouch.movedir == 6)
        {
            if (MoveHeroRight(1.32f, -0.75f, out hit))
            {
                AudioSource.PlayClipAtPoint(sfxyer[0], transform.position);
                GameManager.instance.playerTurn = false;
            }
            GetTouch.movedir = 0;
        }
    }

    /// <summary>
    /// sfxyer needs at least two clips: index 0 for steps and index 1 for pickups.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Item")
        {
            GameManager.instance.Score += pointsPerFood;
            GameManager.instance.gatilhoCaqui = true;
            AudioSource.PlayClipAtPoint(sfxyer[1], transform.position);
            Destroy(other.gameObject);
        }
    }

    private void CheckIfGameOver()
    {
        // Only an exact 0 ends the game here.
        if (life == 0) 
        {
            GameManager.instance.GameOver();
        }
    }
}
