/*
 * Moves a car or pickup down the screen at a speed taken from the road, and destroys it once it
 * passes y -11.
 */
using UnityEngine;

public class ObstaclesMovement : MonoBehaviour
{
    [SerializeField] private float obstaclesVelocity = 10;
    private GameObject player;
    private GameObject background;
    private bool stop;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
        background = GameObject.Find("Background");    
        // Pickups move at exactly the road speed, so they stay fixed on the road. Cars subtract an
        // integer from 3 to 9, so at speed 28 a car moves at 19 to 25. The speed is read once, so
        // later road speed changes don't reach objects already spawned.
        if((gameObject.tag == "speedUp")|| (gameObject.tag == "speedDown") )
        {
            obstaclesVelocity = background.GetComponent<BackgroundMovement>().GetVelocity();
        } else {
            obstaclesVelocity = background.GetComponent<BackgroundMovement>().GetVelocity() - Random.Range(3 , 10);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Movement stops when the player dies or Stop is called, but the removal check below still
        // runs.
        if (player.GetComponent<PlayerController>().isDeath == false && stop == false)
        {
            transform.Translate(Vector3.down * Time.deltaTime * obstaclesVelocity);
        }
        if (transform.position.y <= -11)
        {
            Destroy(gameObject);
        }
    }
    public void Stop()
    {
        stop = true;
    }
}
