/*
 * A pickup that slides left at speed units per second. On touching a Player-tagged collider, it
 * spawns two effects, adds damage to that object's Player health and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class gem : MonoBehaviour
{
    public float speed;
    public int damage = 1;
    public GameObject effect;
    AudioSource audioSource;
    public GameObject SecondaryEffect;
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.left * speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Instantiate(effect, transform.position, Quaternion.identity);
            Instantiate(SecondaryEffect, transform.position, Quaternion.identity);
            // With the default damage of 1, each gem raises health by one.
            other.GetComponent<Player>().health = other.GetComponent<Player>().health + damage;
            Debug.Log(other.GetComponent<Player>().health);
            Destroy(gameObject);
        }
    }
    void StopAudio(){
        audioSource.Stop();
    }
}
