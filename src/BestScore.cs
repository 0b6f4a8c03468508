using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the saved best score and returns to the main menu on Escape or the joystick's second
/// button.
/// </summary>
public class BestScore : MonoBehaviour
{
    public TMP_Text highScoreTxt;
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when no high score has been saved yet.
        highScoreTxt.text = "BEST SCORE: " + PlayerPrefs.GetInt("HighScore").ToString();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Joystick1Button1)){
            SceneManager.LoadScene("MainMenu");
        }
    }
}
