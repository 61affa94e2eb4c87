/*
 * Spawns enemies and fruit on demand from GameManager flags checked every frame. When gatilhoEnemy
 * is set, it moves itself to one of five random points, instantiates the enemy prefab there,
 * clears the flag and resets passos. When gatilhoCaqui is set, it picks one of 19 points and
 * instantiates the fruit there, unless that point shares a corner region with the player. In that
 * case the flag stays set and a new point is drawn on the next frame.
 */
using UnityEngine;

public class Respaw : MonoBehaviour {
    float xDir;
    float yDir;
    Transform player;
    Transform enemies;
    int i;
    public GameObject enemy;
    public GameObject caqui;
	
	// Update is called once per frame
	public void Update () {
        player = GameObject.FindGameObjectWithTag("Player").transform;

        if (GameManager.instance.gatilhoEnemy)
        {
            if (i == 0)
            {
                // The integer Random.Range excludes its upper bound, so this yields 1 to 5 and
                // every value has a case.
                switch (Random.Range(1, 6))
                {
                    case 1:
                        xDir = -2.35f;
                        yDir = 3.8f;
                        break;
                    case 2:
                        xDir = -4.41f;
                        yDir = -0.22f;
                        break;
                    case 3:
                        xDir = -2.42f;
                        yDir = -4.06f;
                        break;
                    case 4:
                        xDir = 2.35f;
                        yDir = -4.06f;
                        break;
                    case 5:
                        xDir = 4.44f;
                        yDir = -0.22f;
                        break;
                }
                // The spawner itself is moved to the point and its position is used for the spawn.
                transform.position = new Vector3(xDir, yDir, 0);
                Instantiate(enemy, transform.position, Quaternion.identity);
                GameManager.instance.gatilhoEnemy = false;
                // Resetting passos restarts the step count that MovingObject increments.
                GameManager.instance.passos = 0;
            }
        }
        if(GameManager.instance.gatilhoCaqui)
        {
            // Yields 1 to 19, each with a case, so xDir and yDir are set afresh on every draw.
            switch (Random.Range(1, 20))
            {
                case 1:
                    xDir = -0.03f;
                    yDir = 2.745f;
                    break;
                case 2:
                    xDir = 1.29f;
                    yDir = 1.995f;
                    break;
                case 3:
                    xDir = 2.61f;
                    yDir = 1.245f;
                    break;
                case 4:
                    xDir = 2.61f;
                    yDir = -0.255f;
                    break;
                case 5:
                    xDir = 2.61f;
                    yDir = -1.755f;
                    break;
                case 6:
                    xDir = 1.29f;
                    yDir = -2.505f;
                    break;
                case 7:
                    xDir = -0.03f;
                    yDir = -3.255f;
                    break;
                case 8:
                    xDir = -1.35f;
                    yDir = -2.505f;
                    break; 
                case 9:
                    xDir = -2.67f;
                    yDir = -1.755f;
                    break;
                case 10:
                    xDir = -2.67f;
                    yDir = -0.255f;
                    break;
                case 11:
                    xDir = -2.67f;
                    yDir = 1.245f;
                    break;
                case 12:
                    xDir = -1.35f;
                    yDir = 1.995f;
                    break;
                case 13:
                    xDir = -0.03f;
                    yDir = 1.245f;
                    break;
                case 14:
                    xDir = 1.29f;
                    yDir = 0.495f;
                    break;
                case 15:
                    xDir = 1.29f;
                    yDir = -1.005f;
                    break;
                case 16:
                    xDir = -0.03f;
                    yDir = -1.755f;
                    break;
                case 17:
                    xDir = -1.35f;
                    yDir = -1.005f;
                    break;
                case 18:
                    xDir = -1.35f;
                    yDir = 0.495f;
                    break;
                case 19:
                    xDir = -0.03f;
                    yDir = -0.255f;
                    break;

            }

            transform.position = new Vector3(xDir, yDir, 0);

            // Skips the spawn when player and point lie in the same corner region: both x < -1 or
            // both x > 1, and both y > 0.4 or both y < -0.7. For example, player at (-2.67, 1.245)
            // and case 12 at (-1.35, 1.995) both fall in the upper-left region, so nothing spawns.
            // Case 13 at (-0.03, 1.245) has x inside [-1, 1] and always spawns.
            if ((player.transform.position.x < -1f && (transform.position.x < -1f && (player.transform.position.y > 0.4 && transform.position.y > 0.4))) || (player.transform.position.x < -1f && (transform.position.x < -1f && (player.transform.position.y < -0.7 && transform.position.y < -0.7))) || (player.transform.position.x > 1f && (transform.position.x > 1f && (player.transform.position.y > 0.4 && transform.position.y > 0.4))) || (player.transform.position.x > 1f && (transform.position.x > 1f && (player.transform.position.y < -0.7 && transform.position.y < -0.7))))
            {

            }
            else
            {
                Instantiate(caqui, transform.position, Quaternion.identity);
                // The flag is cleared only after a spawn, so a rejected draw retries on the next
                // frame.
                GameManager.instance.gatilhoCaqui = false;
            }

        }
    }
}
