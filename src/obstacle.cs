/*
 * Moves like gem but subtracts damage on contact with a Player-tagged collider, then spawns its
 * effects and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class obstacle : MonoBehaviour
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
            // With damage 1 and Player's starting health of 10, ten hits bring health to zero
            // unless gems restore it.
            other.GetComponent<Player>().health = other.GetComponent<Player>().health - damage;
            Debug.Log(other.GetComponent<Player>().health);
            Destroy(gameObject);
        }
    }
    void StopAudio(){
        audioSource.Stop();
    }
}
