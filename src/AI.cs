/*
 * Moves the computer paddle on the right, and it plays harder as the player's score in
 * Init.score_player climbs. Each frame Update either tracks a ball up and down with moveAI or,
 * after the switch at player score 21, chases it in two dimensions with moveAI2D. While Init has a
 * second ball in play, it passes that ball in through ID, and the paddle follows whichever ball is
 * farther right.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AI : MonoBehaviour
{
    private GameObject ball2;
    private GameObject ball;
    private float speed = 10;
    /// <summary>
    /// The paddle reacts only once the ball's x passes this value, so lowering it makes the paddle
    /// react earlier.
    /// </summary>
    private float search_boundary_x = 4;
    /// <summary>
    /// Dead zone around the paddle's y in which it holds still.
    /// </summary>
    private float search_boundary_y = 3;
    private bool is2DAI = false;

    // Start is called before the first frame update
    void Start()
    {
        ball = GameObject.Find("Ball");
        ball2 = ball;
    }

    // Update is called once per frame
    void Update()
    {
        if (is2DAI == false)
        {
            // If ball2 is a different ball that has been destroyed, Unity's overloaded comparison
            // treats it as null, and the paddle stays put.
            if (ball2 == ball)
            {
                moveAI(ball.transform.position.x, ball.transform.position.y);

            }
            else if (ball2 != null)
            {
                if (ball.transform.position.x > ball2.transform.position.x)
                {
                    moveAI(ball.transform.position.x, ball.transform.position.y);
                }
                else
                {
                    moveAI(ball2.transform.position.x, ball2.transform.position.y);
                }
            }

            // Scores are matched by equality and the fields are never reset, so each step's
            // settings last until a later step changes them; score 18 changes nothing.
            if (Init.score_player == 3)
            {
                search_boundary_x = 3;
            }
            else if (Init.score_player == 6)
            {
                search_boundary_x = 2;
                search_boundary_y = 2;
            }
            else if (Init.score_player == 9)
            {
                search_boundary_y = 1;
                search_boundary_x = 0;
                speed = 8;
            }
            else if (Init.score_player == 12)
            {
                search_boundary_x = -2;
            }
            else if (Init.score_player == 15)
            {
                search_boundary_x = -4;
                ball2 = ball;
                speed = 10;
            }
            else if (Init.score_player == 18)
            {
            }
            else if (Init.score_player == 21)
            {
                search_boundary_x = 0;
                // This is never set back, so from here on Update calls only moveAI2D.
                is2DAI = true;
            }
        }
        else
        {
            moveAI2D();
        }
    }
    private void moveAI2D()
    {
        Vector2 new_vel;
        new_vel = new Vector2((ball.transform.position.x - transform.position.x), (ball.transform.position.y - transform.position.y));
        // Paddle inside x 1 to 9.5 with the ball in that half: its speed scales with the gap, e.g.
        // speed 10 and a ball 2 units above gives 10 units per second upward.
        if (transform.position.x + GetComponent<Renderer>().bounds.size.x / 2 < 9.5 && transform.position.x - GetComponent<Renderer>().bounds.size.x / 2 > 1 && ball.transform.position.x > 1)
        {
            transform.Translate(Vector2.up * new_vel.y * speed / 2 * Time.deltaTime);
            transform.Translate(Vector2.right * new_vel.x * speed / 2 * Time.deltaTime);
        }
        else if ((ball.transform.position.y > transform.position.y + 1 || ball.transform.position.y < transform.position.y - 1) && transform.position.x + GetComponent<Renderer>().bounds.size.x / 2 < 9.5 && transform.position.x - GetComponent<Renderer>().bounds.size.x / 2 > 1)
        {
            transform.Translate(Vector2.up * speed * (new_vel.y / Mathf.Abs(new_vel.y)) * Time.deltaTime);
        }
        else if (transform.position.x + GetComponent<Renderer>().bounds.size.x / 2 < 9.5 && transform.position.x - GetComponent<Renderer>().bounds.size.x / 2 > 1)
        {
            // Lined up with a distant ball: head back toward x 4, stopping within 1 unit of it.
            if (Mathf.Abs(4.0f - transform.position.x) <= 1)
            {
                return;
            }
            else
            {
                transform.Translate(Vector2.right * speed * (4.0f - transform.position.x) / Mathf.Abs(4.0f - transform.position.x) * Time.deltaTime);
            }
        }
        else
        {
            transform.Translate(Vector2.up * speed * (new_vel.y / Mathf.Abs(new_vel.y)) * Time.deltaTime);
            transform.Translate(Vector2.right * speed * (new_vel.x / Mathf.Abs(new_vel.x)) * Time.deltaTime);
        }
    }

    private void moveAI(float ballx, float bally)
    {
        // Steps at constant speed, keeping the paddle's edges within y 13 to 27.
        if (ballx > search_boundary_x)
        {
            float distanceFromBallY = bally - transform.position.y;
            if (distanceFromBallY > search_boundary_y && transform.position.y + GetComponent<Renderer>().bounds.size.y / 2 < 27)
            {
                transform.Translate(Vector2.up * speed * Time.deltaTime);
            }
            else if(distanceFromBallY < search_boundary_y*-1 && 13 < transform.position.y - GetComponent<Renderer>().bounds.size.y/2)
            {
                transform.Translate(Vector2.down * speed * Time.deltaTime);
            }
        }
        return;
    }
    private float get2DSpeed(float balldisty)
    {
        if (balldisty < 0)
        {
            return (speed * -1);
        }
        return speed;
    }

    /// <summary>
    /// Called by name through SendMessage from Init.
    /// </summary>
    void ID(GameObject secondBall)
    {
        ball2 = secondBall;
    }
}
