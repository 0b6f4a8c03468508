using UnityEngine;

/// <summary>
/// Lets an animation pick the explosion frame by index.
/// </summary>
public class explotion : MonoBehaviour
{
    [SerializeField] private Sprite[] explo;
    [SerializeField] private SpriteRenderer render;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// number must be within the explo array.
    /// </summary>
    public void changeSprite(int number){
        render.sprite = explo[number];
    }
}
