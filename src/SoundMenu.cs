using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets this source's volume from the slider on load and stores it as the preference.
/// </summary>
public class SoundMenu : MonoBehaviour
{
    private AudioSource sound;
    public Slider volume;
    // Start is called before the first frame update
    void Awake()
    {
        sound = GetComponent<AudioSource>();
        PlayerPrefs.SetFloat("soundVolume", volume.value);
        sound.volume = volume.value;
    }
    void Start()
    {   
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
