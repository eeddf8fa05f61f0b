/*
 * Moves the ball and bounces it within y 13 to 27 (ybase ± 7). When it leaves past x ±9, it adds a
 * point to the static score in Init for the side that scored and serves again from the centre.
 * Each bounce goes through choosedir: logicalpath picks the horizontal speed, and pythag derives
 * the vertical speed from it, under a cap that follows the scores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{

    private float movex;
    private float movey;
    private float ybase = 20;
    private float xbound = 9;
    private float maxballspeed = 12;
    // Start is called before the first frame update
    void Start()
    {
        choosedir(0);
    }

    // Update is called once per frame
    void Update()
    {
        float ballY = transform.position.y;
        float ballX = transform.position.x;
        float rad = GetComponent<Renderer>().bounds.size.x / 2;
        // This runs again every frame while the ball is past an edge, and each call keeps the
        // vertical sign pointing back into the field.
        if ((ballY + rad) > (ybase + 7))
        {
            choosedir(2);
        }
        else if (ballY - rad < ybase - 7)
        {
            choosedir(1);
        }
        if (ballX - rad > xbound)
        {
            Init.score_player = Init.score_player + 1;
            transform.Translate(transform.position.x * -1, (transform.position.y - ybase) * -1, 0);
            // Clearing movex lets the serve loop in case 0 pick a fresh direction.
            movex = 0;
            movey = 0;
            choosedir(0);
        }
        else if (ballX + rad < -xbound)
        {
            Init.score_AI = Init.score_AI + 1;
            transform.Translate(transform.position.x * -1, (transform.position.y - ybase) * -1, 0);
            movex = 0;
            movey = 0;
            choosedir(0);
        }

        transform.Translate(Vector2.up * movey * Time.deltaTime);
        transform.Translate(Vector2.right * movex * Time.deltaTime);
        // Faster balls apply only while the player leads, else the cap is back to 12; the cap of
        // 15 from 21 applies regardless.
        if (Init.score_player >= 15 && Init.score_player < 18 && Init.score_player > Init.score_AI)
        {
            maxballspeed = 20;
        }
        else if(Init.score_player < 21 && Init.score_player >= 18 && Init.score_player > Init.score_AI)
        {
            maxballspeed = 25;
        }
        else if (Init.score_player >= 21)
        {
            maxballspeed = 15;
        }
        else
        {
            maxballspeed = 12;
        }
    }

    void choosedir(byte condition)
    {
        switch (condition)
        {
            // Serve: a horizontal speed in (-max, max), retried until nonzero, then a random
            // vertical sign.
            case 0:
                while (movex == 0)
                {
                    movex = ((Random.value) - .5f) * 2 * maxballspeed;
                }
                upordown();
                break;
            // Floor and ceiling bounces keep the horizontal sign. movex is set first because
            // pythag reads it.
            case 1:
                movex = logicalpath();
                movey = pythag();
                break;
            case 2:
                movex = logicalpath();
                movey = pythag() * -1;
                break;
            case 3:
                movex = logicalpath() * -1;
                upordown();
                break;
            default:
                Debug.Log("Error");
                break;
        }  
    }

    /// <summary>
    /// Keeps movex's sign with a new magnitude of 1 to just under max + 1; when movex is 0, it
    /// returns 0.
    /// </summary>
    float logicalpath()
    {
        if (movex > 0)
        {
            return Random.value * maxballspeed + 1;
        }
        else if (movex < 0)
        {
            return (Random.value * maxballspeed * -1)-1;
        }
        else
        {
            Debug.Log("Error with moving");
        }
        return 0;
    }

    float pythag()
    {
        // With cap 12 and movex 6: sqrt(|100 - 36|) + 1 = 9. The absolute value keeps the root
        // defined when movex exceeds max - 2.
        return Mathf.Sqrt(Mathf.Abs(Mathf.Pow((maxballspeed - 2), 2) - Mathf.Pow(movex, 2))) + 1;
    }

    void upordown()
    {
        if (Random.value > .5)
        {
            movey = pythag();
        }
        else
        {
            movey = pythag() * -1;
        }
    }

    /// <summary>
    /// Any 2D trigger contact reverses the horizontal direction.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        choosedir(3);
    }
}
