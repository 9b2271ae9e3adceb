/*
 * Holds the shared game state as a static instance set in Awake, so other scripts must not use
 * GM.instance before Awake runs. Lives, score and the isPlaying and passed flags drive the ball
 * and paddle. A ground hit calls gameOver, which reloads the scene if lives is already 0 and
 * otherwise takes one life and returns the ball to the paddle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM : MonoBehaviour
{
    public static GM instance;
    public int lives = 6;

    public bool isPlaying;
    public bool passed;

    public Text LifeText;
    public Text ScoreText;
    public Text LevelText1;
    public GameObject congratsText;

    public int scores;
    public GameObject nextButton;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Application.Quit();

        }
    }

    public void gameOver()
    {
        if (lives == 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            return;
        }
        livesUpdate(1);
        isPlaying = false;
    }
    public void livesUpdate(int step)
    {
        // A negative step adds lives, as the paddle's -1 for a caught prop does.
        lives -= step;
        LifeText.text = "Lives: " + lives;

    }

    public void checkPassGame()
    {
        bool status = true;
        Bricks[] bricks = FindObjectsOfType<Bricks>();

        foreach (Bricks brick in bricks)
        {
            if (brick.currType!= Bricks.Brick_Type.Unbreakable && brick.enabled)
            {
                status = false;
                break;
            }
        }
        passed = status;

        if(passed == true)
        {
            isPlaying = false;
            congratsText.SetActive(true);
            nextButton.SetActive(true);
        }
        

    }
}
