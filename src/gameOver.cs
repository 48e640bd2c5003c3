using UnityEngine;

/// <summary>
/// Holds only an ended flag and does no work; game over is handled in Player.
/// </summary>
public class gameOver : MonoBehaviour
{
    private bool ended = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
