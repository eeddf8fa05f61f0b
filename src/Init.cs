/*
 * Drives the player's paddle and holds the shared match state: the static scores that Ball
 * increments and AI reads, and hasWon for EndScreen. Each frame it checks for a 35-point win,
 * which clears the scores and loads Winner. Otherwise it handles input, the timed second ball and
 * the scoreboard. Static fields survive scene loads, so scores carry over until they are cleared
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Init : MonoBehaviour
{
    public static int score_AI;
    public static int score_player;
    /// <summary>
    /// Lets the second ball spawn once at player score 12; it is re-armed when the ball is
    /// destroyed at 15.
    /// </summary>
    private static bool canSpawnBall = true;
    private float moveSpeed = 10f;
    
    /// <summary>
    /// 1 for a player win, 2 for an AI win.
    /// </summary>
    public static int hasWon = 0;
    GameObject ball2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (score_player >= 35)
        {
            score_player = 0;
            score_AI = 0;
            hasWon = 1;
            SceneManager.LoadScene("Winner");
        }
        else if (score_AI >= 35)
        {
            score_player = 0;
            score_AI = 0;
            canSpawnBall = true;
            hasWon = 2;
            SceneManager.LoadScene("Winner");
        }
        else
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
            if (Input.GetKey(KeyCode.S))
            {
                // Keeps the paddle's edges within y 13 to 27, the ball's band.
                if (13 < transform.position.y - GetComponent<Renderer>().bounds.size.y / 2)
                {
                    transform.Translate(Vector2.down * moveSpeed * Time.deltaTime);
                }
            }
            if (Input.GetKey(KeyCode.W))
            {
                if (transform.position.y + GetComponent<Renderer>().bounds.size.y / 2 < 27)
                {
                    transform.Translate(Vector2.up * moveSpeed * Time.deltaTime);
                }
            }
            if (canSpawnBall && score_player == 12)
            {
                // The clone serves itself in its own Start, and the AI paddle learns of it through
                // ID.
                ball2 = Instantiate(GameObject.Find("Ball"), new Vector2(0, 20), Quaternion.identity);
                GameObject.Find("PongRight").SendMessage("ID", ball2);
                canSpawnBall = false;
            }
            else if (canSpawnBall == false && score_player == 15)
            {
                canSpawnBall = true;
                Destroy(ball2);
            }
            else if (score_player >= 21)
            {
                // From score 21 the paddle also moves sideways, with its edges kept within x -9 to
                // -1.
                if (Input.GetKey(KeyCode.A))
                {
                    if (-9 < transform.position.x - GetComponent<Renderer>().bounds.size.x / 2)
                    {
                        transform.Translate(Vector2.left * moveSpeed * Time.deltaTime);
                    }
                }
                if (Input.GetKey(KeyCode.D))
                {
                    if (transform.position.x + GetComponent<Renderer>().bounds.size.x / 2 < -1)
                    {
                        transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
                    }
                }
            }
            GameObject.Find("TheCanvas").transform.FindChild("ScoreboardAI").GetComponent<Text>().text = "AI: " + score_AI;
            GameObject.Find("TheCanvas").transform.FindChild("ScoreboardPlayer").GetComponent<Text>().text = "Player: " + score_player;
        }
    }
}
