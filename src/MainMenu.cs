/*
 * Runs the start menu: it shows the stored high score, starts the game scene or quits on button or
 * key input, and sets the mixer volume from a slider value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class MainMenu : MonoBehaviour
{
    
    public AudioSource insertCoin;
    public TMP_Text highScoreTxt;
    public TMP_Text numberScoreTxt;
    private float volumePref = 1;
    public AudioMixer audioMixer;
    float fixedVolume;
    public Slider slide;
    private void Awake(){
        
    }
    // Start is called before the first frame update
    void Start()
    {
        
        highScoreTxt.text = "PERSONAL BEST ";
        numberScoreTxt.text = PlayerPrefs.GetInt("HighScore").ToString();
        // Start always applies volumePref, which is 1, so the mixer begins at 0 dB each time the
        // menu opens.
        SetVolume(volumePref);
        slide.value = volumePref;
    } 

    // Update is called once per frame
    void Update()
    {
        // Escape is checked first and returns, so it wins if both keys are pressed in the same
        // frame.
        if (Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Joystick1Button1)){
            ExitBtn();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)|| Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            StartBtn();
        }
        
    }

    public void StartBtn()
    {
        insertCoin.Play();
        SceneManager.LoadScene("SampleScene");
    }
    public void ExitBtn()
    {
        Application.Quit();
    }

    public void SetVolume(float volume)
    {
        // Converts the slider's linear value to decibels: 1 gives 0 dB, 0.5 gives about -6 dB and
        // 0.1 gives -20 dB.
        fixedVolume = Mathf.Log10(volume) * 20;
        audioMixer.SetFloat("volume", fixedVolume);
        PlayerPrefs.SetFloat("soundVolume", volume);
    }
        
}
