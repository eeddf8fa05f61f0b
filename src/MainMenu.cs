/*
 * Forces a full-screen 1024×768 resolution, then wires the canvas buttons so Play loads the Pong
 * scene and Quit exits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Screen.SetResolution(1024, 768, true);
        GameObject.Find("TheCanvas").transform.FindChild("PlayButton").GetComponent<Button>().onClick.AddListener(play);
        GameObject.Find("TheCanvas").transform.FindChild("QuitButton").GetComponent<Button>().onClick.AddListener(quitGame);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void onPopup(int windowID)
    {

    }
    void play()
    {
        SceneManager.LoadScene("PongScene");
    }

    void quitGame()
    {
        Application.Quit();
    }
}
