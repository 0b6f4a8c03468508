/*
 * Backs the pause screen: shows the score and high score from ScoreMannager, and resumes play
 * through GameMannager or leaves for the main menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{   
    [SerializeField] GameMannager GM;
    [SerializeField] ScoreMannager SM;
    public TMP_Text scoreText;
    public TMP_Text highScoreText;


    // Start is called before the first frame update
    void Start()
    {
        scoreText.text = "SCORE:" + ((int)SM.GetScore()).ToString();
        highScoreText.text = "HIGHSCORE: " + SM.GetHighScore().ToString();
    }
    public void ResumeBtn(){
       GM.Resume();
    }
    public void ExitBtn(){
       // timeScale stays at 0 across a scene load, so it is reset here or time-scaled motion in
       // the menu would stay frozen.
       Time.timeScale =1;
       SceneManager.LoadScene("MainMenu");
    }
    private void Update()

    {
        // This Update still runs while timeScale is 0, so keyboard and pad input can resume the
        // game.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
           ResumeBtn();
        }
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

            Time.timeScale =1;
            SceneManager.LoadScene("MainMenu");
        }
    }
}
