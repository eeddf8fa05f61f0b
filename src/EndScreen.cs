/*
 * Sets up the result screen from Init.hasWon. A value of 2 shows a red "You Lost!" and mutes the
 * camera's first audio source; any other value mutes the second one, so one track plays per
 * outcome. The canvas's first button returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioSource[] source = GameObject.Find("MainCamera").GetComponents<AudioSource>();
        GameObject.Find("TheCanvas").GetComponentInChildren<Button>().onClick.AddListener(returnHome);
        if (Init.hasWon == 2)
        {
            GameObject.Find("TheCanvas").GetComponentInChildren<Text>().text = "You Lost!";
            GameObject.Find("TheCanvas").GetComponentInChildren<Text>().color = Color.red;
            source[0].mute = true;
        }
        else
        {
            source[1].mute = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void returnHome()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
