/*
 * Flashes the camera background through six fixed colours. The first change comes after 0.3
 * seconds and later ones every 0.5 seconds; current steps from 1 to 5 and then wraps to 0.
 */
using UnityEngine;

public class Background : MonoBehaviour
{

    private float time;
    private int current;
    private Color[] backgrounds = new Color[6] { Color.blue, Color.black, Color.cyan, Color.yellow, Color.magenta, Color.green };
    // Start is called before the first frame update
    void Start()
    {
        time = 0.3f;
    }

    // Update is called once per frame
    void Update()
    {

        if (time <= 0)
        {
            if (current >= 5)
            {
                current = 0;
            }
            else
            {
                current = current + 1;
            }
            GetComponent<Camera>().backgroundColor = backgrounds[current];
            time = 0.5f;
        }
        else
        {
            time = time - Time.deltaTime;
        }


    }
}
