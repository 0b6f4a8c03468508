/*
 * Accumulates the run score over time, scaled by the player's multiplier. It adds pickup bonuses
 * and stores a new best in PlayerPrefs when asked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class ScoreMannager : MonoBehaviour
{
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private TMP_Text highScoreTxt;
    [SerializeField] private PlayerController player;
    [SerializeField] private TMP_Text multiplayerText;
    public int scoreIncrease = 15;
    public float scoreAmount;
    private bool active = true;
    private int highScore;
    // Start is called before the first frame update
    void Start()
    {
        scoreAmount = 0f;
        if(PlayerPrefs.GetInt("HighScore") != 0){
            highScore = PlayerPrefs.GetInt("HighScore");
        }
        highScoreTxt.text = "  HIGHSCORE: " + highScore.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (active == true)
        {
            // Grows by 15 points a second times the multiplier, so at x3 the score rises about 45
            // a second; the display truncates to an integer.
            scoreAmount += scoreIncrease * Time.deltaTime * player.multiplayer;
            scoreText.text = "SCORE:" + ((int)scoreAmount).ToString();           
        }
    }
    public void AddPoint(int points)
    {
        scoreAmount += points;
    }
    public void Stop()
    {
        active = false;
    }
    public float GetScore(){
        return scoreAmount;
    }
    public int GetHighScore()
    {
        return highScore;
    }
    public void SetHighScore()
    {
        // Compares the float score with the stored integer and saves it truncated, so 1234.7 is
        // stored as 1234.
        if (scoreAmount > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", (int)scoreAmount);
        }
    }
    public void setMultiplayerText(int multiplayer)
    {
        multiplayerText.text = "X" + multiplayer.ToString();
    }
}
