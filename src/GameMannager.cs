/*
 * Runs a play session: it raises the level every 60 seconds, feeds the player's fuel into the
 * police chase speed, handles pausing, and shuts things down on death or after the last level. A
 * level change fans out to BackgroundMovement, SpawnMannager, ShowLevel and the music clip list.
 * Stop freezes tagged cars and pickups, the background, spawning, fuel drain and scoring, and
 * saves the high score; Persecution also calls it when the police catch up. Update watches isDeath
 * to show the game over screen, and endGame to fly the player off screen before loading the score
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMannager : MonoBehaviour
{
    private int level = 1;
    [SerializeField] private Persecution persecution;
    [SerializeField] private PlayerController Player;
    [SerializeField] private BackgroundMovement background;
    [SerializeField] SpawnMannager spawn;
    [SerializeField] private AudioSource audios;
    [SerializeField] private AudioClip[] clips;
    [SerializeField] AudioSource motor;
    [SerializeField] GameObject pauseScreen;
    public GameObject[] lights;
    public ShowLevel textAnim;
    public GameOver gameOverScreen;
    private ScoreMannager score;
    private GameObject[] obstacles;
    private GameObject[] speedUp;
    private GameObject[] speedDown;
    private bool gameOverActive;
    private int playerFuel;
    private bool endGame;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 300;
        spawn = GetComponent<SpawnMannager>();
        // First call at 60 seconds, then every 60, so level 5 is reached at 240 seconds and the
        // call at 300 seconds sets endGame.
        InvokeRepeating("LevelUp", 60, 60);
        score = Player.GetComponent<ScoreMannager>();
        playerFuel = Player.fuel;
        audios.clip = clips[0];
        audios.Play();
    }

    void LevelUp()
    {
        if (Player.isDeath){
            return;
        }
        // At level 5 no further level is added; endGame makes Update run the ending sequence
        // instead.
        if (level==5)
        {
            endGame = true;
            
        }else{
            level++;
            background.ChangeLevel(level);
            spawn.IncreaseLevel();
            textAnim.Show(level);
            // The clip index is level minus 1, so level 1 plays clips[0] from Start and level 3
            // plays clips[2].
            NextSong(level-1);
        }
    }
    void NextSong(int pista){
        audios.clip = clips[pista];
        audios.Play();
    }
    void UpdatePersecution(int velocity)
    {
        // Maps fuel to police speed against the biker's fixed 2.019: at fuel 1 the police gain
        // about 2 units a second, at fuel 2 only about 0.08, and at 3 or 4 they fall back. Any
        // other value keeps the last speed set.
        switch(velocity)
        {
            case 1:
                persecution.UpdatePoliceMove(4);
            break;
            
            case 2:
                persecution.UpdatePoliceMove(2.1f);
            break;
            
            case 3:
                persecution.UpdatePoliceMove(1.8f);
            break;
            
            case 4:
                persecution.UpdatePoliceMove(1);
            break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        // Runs on every frame once set, so GoUP moves the player one step per frame until it
        // reports gone; only then is the score saved and the scene loaded.
        if (endGame){
            obstacles = GameObject.FindGameObjectsWithTag("car");
            DisappearCars();
            spawn.Stop();
            Player.CancelInvoke();
            score.Stop();
            score.SetHighScore();
            persecution.Stop();
            audios.Stop();
            Player.GoUP();
            if (Player.gone){
                PlayerPrefs.SetInt("score", (int)score.GetScore());
                SceneManager.LoadScene("GameOverScreen");
            }
        } 
        // gameOverActive makes the stop and the game over screen happen once, though isDeath stays
        // true on later frames.
        if (Player.isDeath && !gameOverActive)
        {
            Stop();
            GameOver();
            Player.isDeath = true; 
            gameOverActive = true;
        }
        
        UpdatePersecution(Player.GetFuel());
        // Pausing is blocked once the player is dead or Persecution has stopped movement. A
        // timeScale of 0 halts everything scaled by deltaTime, while Update calls keep running so
        // the pause screen can still read input.
        if((Input.GetKeyDown(KeyCode.Space) && !Player.isDeath && Player.move)|| (Input.GetKeyDown(KeyCode.Joystick1Button0) && !Player.isDeath && Player.move))
        {
            Time.timeScale = 0;
            motor.Pause();
            audios.Pause();
            pauseScreen.SetActive(true);
        }
    }
    public void Resume()
    {
        Time.timeScale = 1;
        motor.Play();
        audios.Play();
        pauseScreen.SetActive(false);
    }
    private void StopCars(GameObject[] cars)
    {
        foreach(GameObject  car in cars){
            car.GetComponent<ObstaclesMovement>().Stop();
        }
    }
    public void DisappearCars()
    {
        foreach(GameObject  car in obstacles){
            car.SetActive(false);
        }
    }
    private void StopGas(GameObject[] fuel)
    {
        foreach(GameObject  gasoline in fuel){
            gasoline.GetComponent<ObstaclesMovement>().Stop();
        }
    }
    public void GameOver()
    {
        // Update calls Stop first, which saves the high score, so a new record already shows as
        // the high score here.
        gameOverScreen.Setup(score.GetScore(), PlayerPrefs.GetInt("HighScore"));
    }
    /// <summary>
    /// Finds objects by tag at call time, so only cars and pickups present now are frozen;
    /// CancelInvoke on the player ends its repeating fuel drain.
    /// </summary>
    public void Stop()
    {
        obstacles = GameObject.FindGameObjectsWithTag("car");
        speedDown = GameObject.FindGameObjectsWithTag("speedDown");
        speedUp = GameObject.FindGameObjectsWithTag("speedUp");
        
        StopCars(obstacles);
        StopGas(speedDown);
        StopGas(speedUp);
        
        background.Stop();
        spawn.Stop();
        Player.CancelInvoke();
        lights[0].SetActive(false);
        lights[1].SetActive(false);
        score.Stop();
        score.SetHighScore();
        audios.Stop();
        motor.Stop();
    }
}
