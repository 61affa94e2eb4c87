using UnityEngine;

public class GetTouch : MonoBehaviour {

    public Vector2 startPos;
    public Vector2 direction;
    public static int movedir = 0;
    private float distance;
    static int velocity;
    static bool check = false;
    // Update is called once per frame
    void Update() {


        // Check only if we have some input
        if (Input.touchCount > 0)
        {

            // Check the touch phase
            Touch touch = Input.GetTouch(0);
            // Only the first finger is read. A swipe triggers once per touch, because check is
            // cleared after the first move past 70 pixels and is set again only at Began.
            switch (touch.phase)
            {
                // The first touch, collect position as a starting point
                case TouchPhase.Began:
                    startPos = touch.position;
                    velocity = 0;
                    check = true;
                    break;

                case TouchPhase.Moved:

                    // Calculate the direction from the initial touch to this new position
                    direction = touch.position - startPos;

                    // Calculate the distance between those position to ensure a certain threshold that must be passed
                    distance = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);

                    // Determines if the touch is more horizontal or vertical
                    bool horizontal = Mathf.Abs(direction.x) * 1.5 > Mathf.Abs(direction.y);
                    velocity++;
                    // If the distance is sufficient...
                    if (distance > 70.0f && check)
                    {
                        // movedir follows a numeric keypad layout: 8 up, 5 down, 9/7
                        // up-right/up-left, 6/4 down-right/down-left. A pure horizontal swipe with
                        // dy 0 sets nothing.
                        if (!horizontal && direction.y > 0){
                            movedir=8;
                            velocity = 0;
                        }
                        else if (!horizontal && direction.y < 0){
                            movedir=5;
                            velocity = 0;
                        }else if (horizontal && direction.x > 0 && direction.y > 0){
                            movedir=9;
                            velocity = 0;
                        }
                        else if (horizontal && direction.x < 0 && direction.y > 0){
                            movedir=7;
                            velocity =0;
                        }else if (horizontal && direction.x > 0 && direction.y < 0){
                            movedir = 6;
                            velocity = 0;
                        }else if (horizontal && direction.x < 0 && direction.y < 0){
                            movedir = 4;
                            velocity = 0;
                        }
                        check = false;
                    }
                    break;
            }

        }

    }
}
