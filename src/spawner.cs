/*
 * Spawns a random pattern prefab at this object's position, shortening the gap after each spawn.
 */
using UnityEngine;

public class spawner : MonoBehaviour
{
    public GameObject[] obstaclePatterns;
    private float timeBtwSpawn;
    public float startTimeBtwSpawn;
    public float decreaseTime;
    public float minTime = 0.65f;
    public float ElapsedTime = 3f;
    public float time = 6f;
    public float UnusedDelay=5f;
    public GameObject UnusedPrefab;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        // Grows by a fixed 0.05 per frame, so with the defaults 3 and 6 the first spawn waits
        // about 60 frames.
        ElapsedTime+=.05f;

        int rand = Random.Range(0, obstaclePatterns.Length);
        if (timeBtwSpawn <= 0 && ElapsedTime > time)
        {
            Instantiate(obstaclePatterns[rand], transform.position, Quaternion.identity);
            timeBtwSpawn = startTimeBtwSpawn;
            // Shrinks only while above minTime. For example, 2 with a step of 0.5 goes to 1.5,
            // 1.0, then 0.5 and stays there.
            if(startTimeBtwSpawn > minTime )
            {
            startTimeBtwSpawn -= decreaseTime;
            }
        }
        else
        {
            timeBtwSpawn -= Time.deltaTime;
            print (timeBtwSpawn);
        }
    }
}
