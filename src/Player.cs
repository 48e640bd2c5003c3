/*
 * Drives the player each frame. It raises Time.timeScale at score thresholds, copies the score
 * from the scoreBoard object's scoreManager, refreshes the on-screen texts, and turns Up/Down
 * presses into a target height that the player glides toward. The gem and obstacle triggers change
 * health. Once health is zero or less, the same Update shows the game-over texts, saves a new high
 * score in PlayerPrefs and only listens for T.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    AudioSource audioSource;
    public int health = 10;
    /// <summary>
    /// Height the player glides toward; it stays at (0,0) until the first Up or Down press.
    /// </summary>
    private Vector2 targetPos;
    /// <summary>
    /// Yincrement is the height of one step; speed is the units per scaled second used by
    /// MoveTowards.
    /// </summary>
    public float Yincrement , speed;
    public float maxHeight , minHeight;
    public GameObject effect;
    public Animator camAnim;
    public Text healthDisplay;
    public Text end;
    public Text scoreDisplay;
    public GameObject gameOver;
    public GameObject scoreBoard;
    /// <summary>
    /// Last non-paused time scale, kept so unpausing restores the current stage speed rather than
    /// 1.
    /// </summary>
    public float TimeScale = 1;
    float unusedValue;
    public int score;
    public GameObject MoveEffect;
    public bool isPaused;
    public Text LeftHint,RightHint;
    public bool inc=false;
    public Text InstructionsText,paus,congrats,GameOver,Score,HighScore,Tap,restart,exit;
    public int highScore;
    bool ended;
    public GameObject gem;
    public bool StageFourReady = true;
    public bool StageThreeReady = true;
    public bool StageTwoReady= true;
    public bool StageOneReady = true;
    public bool IsStarted = true;
    Vector2 Pos = new Vector2(60f,0);
    // Use this for initialization
    void Start()
    {
        IsStarted = true;
        ended=false;
        TimeScale = 1f;
        Time.timeScale=TimeScale;
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each stage runs once because it clears its own ready flag.
        if (score > 100 && StageFourReady)
        {
            // Thresholds are checked highest first in one chain, so at most one stage fires per
            // frame. The score tested here is last frame's, since it is refreshed further down.
            // For example, a score of 16 sets 1.2 and a score of 36 later sets 1.35.
            StageFourReady = false;
            TimeScale  = 2f;
            Time.timeScale = TimeScale;
        }
        else if(score > 60 && StageThreeReady)
        {
            StageThreeReady = false;
            TimeScale = 1.55f;
            Time.timeScale = TimeScale;
        }
        else if (score > 35 && StageTwoReady)
        {
            StageTwoReady = false;
            TimeScale = 1.35f;
            Time.timeScale = TimeScale;
        }
        else if (score > 15  && StageOneReady)
        {
            StageOneReady = false;
            TimeScale = 1.2f;
            Time.timeScale = TimeScale;
        }

        if (health > 0)
        {
            if(inc){
                InstructionsText.text = "Press I to hide Instructions";
                LeftHint.text = "Press Down key to move down";
                RightHint.text = "Press Up Key to move up";}
            else{
                InstructionsText.text = "Press I to display instructions";
                LeftHint.text = "";
                RightHint.text = "";}


        }
        if(health > 0)
        {
            congrats.text = "";
            GameOver.text = "";
            Score.text = "";
            HighScore.text = "";
            Tap.text = "";
            // scoreManager owns the count, adding one per Obstacle-tagged collider entering its
            // trigger; this field only mirrors it.
            score = scoreBoard.GetComponent<scoreManager>().score;
            scoreDisplay.text = ("Score " + score);
            healthDisplay.text = ("  Health  " + health);
            
        } 
        else 
        {
            // Read the stored best (0 if none), overwrite it when beaten, then read it again so
            // the display shows the new value.
            highScore = PlayerPrefs.GetInt("HighScore",0);
            if(score > highScore)
            {
                congrats.text ="Congratulations New High Score!!";
                PlayerPrefs.SetInt("HighScore",score);
            }
            highScore = PlayerPrefs.GetInt("HighScore",0);
            GameOver.text = "Game Over";
            Score.text = "Score " + score;
            HighScore.text = " High Score " + highScore;
            Tap.text = "Press T to play Again";

            scoreDisplay.text = "";
            healthDisplay.text = "";
            restart.text = "";
            exit.text = "";
            paus.text = "";
            LeftHint.text = "";
            RightHint.text = "";
            InstructionsText.text = "";



            
            // Runs on every frame while health is zero or less, shifting the player 20 units up
            // each time.
            transform.position  = new Vector2(transform.position.x,transform.position.y+20);

        }
            // Moves at most speed × deltaTime toward targetPos, so movement scales with
            // Time.timeScale; at scale 2 the player covers twice the distance per real second.
            transform.position = Vector2.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        
        if(health <= 0)
        {
            // After death only T is handled, reloading scene 0.
            if(Input.GetKeyDown(KeyCode.T))
            {
                SceneManager.LoadScene(0);
            }
        
        }
        else{

        // The keys form one else-if chain, so only the first matching key acts in a frame.
        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(0);
            
        }
        else if(Input.GetKeyDown(KeyCode.P))
        {
            isPaused = !isPaused;
            if(isPaused)
            {
                // Pausing sets the scale to 0; resuming restores TimeScale, the current stage
                // speed.
                Time.timeScale = 0;
                paus.text = "Press P to Resume";

            }
            else
            {
                Time.timeScale = TimeScale;
                paus.text = "Press P to Pause";
            }
        }

        else if(Input.GetKeyDown(KeyCode.E))
        {
            Application.Quit();
        }

 else if(Input.GetKeyDown(KeyCode.I))
        {
            inc = !inc;
            
                

        }
        
        else if(Input.GetKeyDown(KeyCode.UpArrow) && transform.position.y < maxHeight)
        {
                // Acts only while below maxHeight. The new target is one Yincrement above the
                // current position, not above the old target, so a press in mid-glide steps from
                // where the player is.
                Instantiate(MoveEffect, transform.position, Quaternion.identity);
                targetPos = new Vector2(transform.position.x, transform.position.y + Yincrement);
                Instantiate(effect, transform.position, Quaternion.identity);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) && transform.position.y > minHeight)
        {
                // Mirror of the Up case, bounded by minHeight.
                Instantiate(MoveEffect, transform.position, Quaternion.identity);
                targetPos = new Vector2(transform.position.x, transform.position.y - Yincrement);
                Instantiate(effect, transform.position, Quaternion.identity);
        }
        }
    }
}
