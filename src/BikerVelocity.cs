using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a speedometer sprite chosen by the current fuel value.
/// </summary>
public class BikerVelocity : MonoBehaviour
{
    [SerializeField] private Sprite[] Velocities;
    [SerializeField] private Image bikerVelocity;
    public void SetBikerVelocity(int velocity)
    {
        // Negative fuel is ignored; values above the sprite count would fall outside the array.
        if (velocity>=0)
        {
            bikerVelocity.sprite = Velocities[velocity];
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        SetBikerVelocity(1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
