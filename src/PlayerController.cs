/*
 * Steers the bike between four fixed lanes, tracks fuel and the score multiplier, and reacts to
 * trigger contacts with cars and pickups. Fuel starts at 1 and drops every 10 seconds. Each change
 * goes to BikerVelocity, to BackgroundMovement's scroll speed, and through SetMultiplayer to
 * ScoreMannager. GameMannager and Persecution read isDeath, move and gone to end the run, and
 * GameMannager calls GoUP each frame during the ending.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private float velocity = 20f;
    [SerializeField] GameObject exploAnim;
    [SerializeField] private BackgroundMovement background;
    [SerializeField] private BikerVelocity bikerVelocity;
    [SerializeField] AudioSource BikerExplode;
    private int maxFuel = 4;
    /// <summary>
    /// Lane x positions; currentLine indexes them, and Move keeps it between 0 and 3.
    /// </summary>
    private float[] lines = {-4.96f, -1.68f, 2.09f, 5.37f};
    private int currentLine = 1;
    public int fuel;
    public int multiplayer = 1;
    private float playerInput;
    public bool isDeath;
    private ScoreMannager Score;
    private AudioSource pickUP;
    public bool move = true;
    public AudioSource motor;
    private float direction;
    public bool gone;
    [SerializeField] Sprite[] moto;
    // Start is called before the first frame update
    void Start()
    {
        Score = GetComponent<ScoreMannager>();
        pickUP = GetComponent<AudioSource>();
        fuel = 1;
        bikerVelocity.SetBikerVelocity(fuel);
        // GameMannager cancels this through CancelInvoke on this object when the game stops.
        InvokeRepeating("ReduceFuel", 10f, 10f);
        
    }
    void ReduceFuel()
    {
        fuel--;
        bikerVelocity.SetBikerVelocity(fuel);
        background.DecreaseVelocity();
        SetMultiplayer();
    }
    /// <summary>
    /// A gain that would pass maxFuel clamps fuel to 4 and leaves the road speed alone. Otherwise
    /// fuel rises and the road speeds up by one step, whatever the amount. From fuel 2, one pickup
    /// gives fuel 3 and a faster road; at fuel 4 nothing changes.
    /// </summary>
    void AddFuel(int amount)
    {
        if(amount + fuel > maxFuel){
            fuel = maxFuel;
        }else{
        fuel += amount;
        background.IncreaseVelocity();
        }
        bikerVelocity.SetBikerVelocity(fuel);
    }
    void SetMultiplayer()
    {
        // Fuel 3 gives x2 and fuel 4 gives x3; fuel 2 or less gives x1.
        if(fuel > 2)
        {
            multiplayer = fuel - 1;
        }else{
            multiplayer = 1;
        }
        Score.setMultiplayerText(multiplayer);
    }
    public int GetFuel()
    {
        return fuel;
    }
    public void StopMovement()
    {
        move = false;
    }

    // Update is called once per frame
    void Update()
    {   
        // Lane movement needs fuel above zero. MoveTowards covers at most velocity*deltaTime per
        // frame, so at 20 units a second a lane change of 3.3 to 3.8 units takes under a fifth of
        // a second.
        if (fuel > 0 && isDeath == false && move == true){
            
            Vector2 targetPos = new Vector2(lines[currentLine], transform.position.y);
            
            transform.position = Vector2.MoveTowards(transform.position, targetPos, Time.deltaTime * velocity);
            // Sprite 0 shows while moving left, sprite 2 while moving right, and sprite 1 once the
            // bike is in its lane.
            if (transform.position.x != targetPos.x){
            if  (transform.position.x> targetPos.x)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = moto[0];

            }
            if  (transform.position.x< targetPos.x)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = moto[2];
                
            }
            } else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = moto[1];
                
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("car") == true){
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            motor.Stop();
            isDeath = true;
            exploAnim.SetActive(true);
            BikerExplode.Play();
        }
        if(other.CompareTag("fuel") == true){
            Destroy(other.gameObject);
            pickUP.Play();
            AddFuel(1);  
            SetMultiplayer();         
        }
        if(other.CompareTag("speedUp") == true){
            Destroy(other.gameObject);
            pickUP.Play();
            AddFuel(1);
            SetMultiplayer();
            Score.AddPoint(200);
                      
        }
        // ReduceFuel already updates the multiplier; AddPoint(-200) subtracts from the score
        // directly.
        if(other.CompareTag("speedDown") == true){
            Destroy(other.gameObject);
            pickUP.Play();
            ReduceFuel();
            SetMultiplayer();
            Score.AddPoint(-200);
                      
        }

    }

    /// <summary>
    /// Input System callback; only the performed phase counts, and the sign of x moves currentLine
    /// one lane, held between 0 and 3.
    /// </summary>
    public void Move(InputAction.CallbackContext context)
    {
        if (context.performed && isDeath == false){
            direction = context.ReadValue<Vector2>().x;
            if(direction > 0 && currentLine < 3)
            {
                currentLine++;
            }else if(direction <0 && currentLine > 0)
            {
                currentLine--;
            }
        }
    }

    /// <summary>
    /// Each call moves up by half the steering speed times deltaTime. Past y 23.2 it stops the
    /// motor and sets gone, which GameMannager waits for before loading the score scene.
    /// </summary>
    public void GoUP()
    {
        gameObject.transform.Translate(Vector3.up * Time.deltaTime * (velocity/2));
        if (gameObject.transform.position.y >= 23.2){
            motor.Stop();
            gone = true;
        }
    }
}
