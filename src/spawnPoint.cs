using UnityEngine;

/// <summary>
/// Creates one copy of the obstacle prefab at this position on Start and nothing more.
/// </summary>
public class spawnPoint : MonoBehaviour
{

    public GameObject obstacle;

    // Use this for initialization
    void Start()
    {
        Instantiate(this.obstacle, transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
