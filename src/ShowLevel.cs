/*
 * Shows "LEVEL n" with a fade-in animation and plays the fade-out two seconds later through
 * Invoke.
 */
using TMPro;
using UnityEngine;

public class ShowLevel : MonoBehaviour
{
    public Animator anim;
    public TMP_Text levelTxt;
    
    private void FadeOut()
    {
        anim.Play("FadeOut");
    }
    public void Show(int level)
    {
        levelTxt.text = "LEVEL " + level.ToString();
        anim.Play("FadeIn");
        Invoke("FadeOut", 2);
    }
}
