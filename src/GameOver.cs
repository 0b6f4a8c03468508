/*
 * Shows the final and best scores when Setup activates its object, and turns buttons or keys into
 * scene loads: restart loads SampleScene and exit loads MainMenu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public TMP_Text scoreText;
    public TMP_Text highScoreText;
    public void Setup(float score, int highScore)
    {
        gameObject.SetActive(true);
        scoreText.text = "SCORE: " + ((int)score).ToString();
        highScoreText.text = "HIGHSCORE: " + highScore.ToString();
    }
    public void RestartBtn()
    {
        SceneManager.LoadScene("SampleScene");
    }
    public void ExitBtn()
    {
        SceneManager.LoadScene("MainMenu");
    }
    
    private void Update()
    {
        // Update only runs while this object is active, so these keys act only after Setup has
        // shown the screen.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)|| Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            RestartBtn();
        }
        if (Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Joystick1Button1)){
            SceneManager.LoadScene("MainMenu");
        }
    }
}
