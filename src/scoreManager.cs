using UnityEngine;
using UnityEngine.UI;
public class scoreManager : MonoBehaviour
{
    public int score;

    /// <summary>
    /// Counts one point for every collider tagged Obstacle entering this trigger; Player reads this
    /// value as its score.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Obstacle"))
        {
            score++;
            Debug.Log(score);
        }
        
    }
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
