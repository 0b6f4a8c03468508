using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Called from an intro to play a sound and then load the splash scene.
/// </summary>
public class NextScene : MonoBehaviour
{
    public AudioSource aguila;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToMainmenu()
    {
        SceneManager.LoadScene("Layout");
    }
    public void PlayAguila(){
        aguila.Play();
    }
}
