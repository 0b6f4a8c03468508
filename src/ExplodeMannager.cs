/*
 * Activates its own GameObject through explode, making whatever it holds appear.
 */
using UnityEngine;

public class ExplodeMannager : MonoBehaviour
{
    public void explode(){
        gameObject.SetActive(true);
    }
}
