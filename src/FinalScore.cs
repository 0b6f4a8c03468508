using TMPro;
using UnityEngine;

/// <summary>
/// Shows the score that GameMannager stored under "score" before loading this scene.
/// </summary>
public class FinalScore : MonoBehaviour
{
    public TMP_Text ScoreTxt;
    // Start is called before the first frame update
    void Start()
    {
        ScoreTxt.text = "SCORE: " + PlayerPrefs.GetInt("score").ToString();

    }
}
