/*
 * On the first touch's Began phase, loads scene 1 if the touch lands above the bottom fifth of the
 * screen, otherwise quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchMenuInput : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // Touch y counts up from the screen bottom; a height of 1000 puts the cut at 200.
                if (Input.touches[0].position.y > Screen.height * .2)
                {

                    SceneManager.LoadScene(1);
                    
                }
                else
                {
                    Application.Quit();
                }
            }


        }
    }
}
