/*
 * Moves the biker and police icons right each frame and ends the run when the police reach the
 * biker or fuel hits zero. GameMannager sets the police speed from fuel through UpdatePoliceMove;
 * the biker speed is fixed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Persecution : MonoBehaviour
{
    private float PoliceMove;
    private float BikerMove = 2.019f;
    public bool catchUP;
    public bool stopPersecution;
    [SerializeField] GameObject biker;
    [SerializeField] GameObject police;
    [SerializeField] PlayerController player;
    [SerializeField] GameObject policeEnd;
    [SerializeField] GameMannager GM;
    [SerializeField] AudioSource audioSource;
    [SerializeField] AudioClip sirenes;
    // Start is called before the first frame update
    void Start()
    {
    }
    public void UpdatePoliceMove(float speed)
    {
        PoliceMove = speed;
    }
    /// <summary>
    /// Sets catchUP in its first step, before the first yield, so Update won't start it again.
    /// After freezing the game and showing the police, it waits 3 seconds and then sets isDeath,
    /// which makes GameMannager show the game over screen.
    /// </summary>
    public IEnumerator policeEndGame()
    {
        audioSource.clip = sirenes;
        audioSource.Play();
        catchUP = true;
        GM.Stop();
        GM.DisappearCars();
        policeEnd.SetActive(true);
        player.StopMovement();
        yield return new WaitForSeconds(3f);
        player.isDeath = true;
        audioSource.Stop();
    }
    public void Stop()
    {
        stopPersecution = true;
    }
    // Update is called once per frame
    void Update()
    {
      if(catchUP == false && player.isDeath == false && stopPersecution == false)  {
            biker.transform.Translate(Vector3.right * BikerMove * Time.deltaTime);
            police.transform.Translate(Vector3.right * PoliceMove * Time.deltaTime);
            // The catch happens when the biker's world x is at or left of the police x.
            if (biker.transform.position.x <= police.transform.position.x || player.fuel == 0)
            {
                StartCoroutine(policeEndGame());
            }
        }

    }
}
