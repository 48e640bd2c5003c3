using UnityEngine;

/// <summary>
/// Scrolls left each frame and snaps back to startX once x reaches endX, so endX must be left of
/// startX for the loop to repeat.
/// </summary>
public class bgrepeat : MonoBehaviour
{

    public float speed = 10f;
    public float endX;
    public float startX;
    // Use this for initialization
    void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector2.left * speed * Time.deltaTime);
        if (transform.position.x <= endX)
        {
            Vector2 target = new Vector2(startX,transform.position.y);
            transform.position = target;
        }
    }
}
