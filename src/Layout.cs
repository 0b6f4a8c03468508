/*
 * Plays a short slideshow: the Image shows layouts[0], then layouts 1, 2, 3 and 0 again at
 * one-second steps, and the main menu loads about five seconds after Start. The layouts array
 * needs at least four sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Layout : MonoBehaviour
{
    [SerializeField] Sprite[] layouts;
    Image image;
    // Start is called before the first frame update
    void Start()
    {
        image = gameObject.GetComponent<Image>();
        image.sprite = layouts[0];
        StartCoroutine(LayoutsView());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator LayoutsView()
    {
        yield return new WaitForSeconds(1f);
        image.sprite = layouts[1];
        yield return new WaitForSeconds(1);
        image.sprite = layouts[2];
        yield return new WaitForSeconds(1);
        image.sprite = layouts[3];
        yield return new WaitForSeconds(1);
        image.sprite = layouts[0];
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("MainMenu");
    }
}
