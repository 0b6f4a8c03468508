/*
 * Spawns random cars and pickups at random spawn points on repeating timers, and car spawns get
 * faster as the level rises. Both point pickers share lastSpawnPointNumber, so no two spawns in a
 * row, of either kind, use the same point. Stop cancels every timer, and GameMannager calls
 * IncreaseLevel on each level change.
 */
using UnityEngine;

public class SpawnMannager : MonoBehaviour
{
    [SerializeField] GameObject[] Cars;
    [SerializeField] GameObject[] spawnPoint;
    [SerializeField] GameObject[] gasoline;
    GameObject selectedPoint;
    private int lastSpawnPointNumber;
    private GameObject selectedCar;
    private GameObject selectedGasoline;
    private int level = 1;
    GameObject GetRandomCar()
    {
        int carNumber = Random.Range(0, Cars.Length);
        return Cars[carNumber];
    } 
    GameObject GetRandomGas()
    {
        int gasNumber = Random.Range(0, gasoline.Length);
        return gasoline[gasNumber];
    }
    GameObject GetSpawnPoint()
    {
        int point = Random.Range(0, spawnPoint.Length);
        // Redraws until the point differs from the last one used, so this requires at least two
        // spawn points.
        while(point == lastSpawnPointNumber)
        {
            point = Random.Range(0, spawnPoint.Length);
        }
        lastSpawnPointNumber = point; 
        return spawnPoint[point];
    }
    GameObject GetSpawnPointGasoline()
    {
        int point = Random.Range(0, spawnPoint.Length);
        while(point == lastSpawnPointNumber)
        {
            point = Random.Range(0, spawnPoint.Length);
        }
        lastSpawnPointNumber = point; 
        return spawnPoint[point];
    }
    
    /// <summary>
    /// Cars come every 1 - level/10 seconds from the level-up on.
    /// </summary>
    public void IncreaseLevel()
    {
        level++;
        CancelInvoke("SpawnCar");
        // level/10f is float division, so level 2 spawns every 0.8 seconds and level 5 every 0.5.
        // The old timer is cancelled first so the rates don't stack.
        InvokeRepeating("SpawnCar", 1f - level/10f, 1f - level/10f);
    }
    void SpawnCar()
    {
        selectedPoint = GetSpawnPoint();
        selectedCar = GetRandomCar();
        Instantiate(selectedCar, selectedPoint.transform.position, selectedCar.transform.rotation);
        
    }
    void SpawnGasoline()
    {
        selectedPoint = GetSpawnPointGasoline();
        selectedGasoline = GetRandomGas();
        Instantiate(selectedGasoline, selectedPoint.transform.position, selectedGasoline.transform.rotation);
    }
    public void Stop()
    {
        CancelInvoke();
    }
    // Start is called before the first frame update
    void Start()
    {
        // At level 1, cars start after 2 seconds and repeat every 0.9. The two gasoline timers run
        // side by side, one from 2 seconds every 4 and one from 5 seconds every 7.
        InvokeRepeating("SpawnCar", 2f, 1f - level/10f);
        InvokeRepeating("SpawnGasoline", 2f, 4f);
        InvokeRepeating("SpawnGasoline", 5f, 7f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
