/*
 * Scrolls one background tile down at the road speed, read again every frame so fuel changes apply
 * at once. Once the tile passes local y -33.9, it wraps to the y of next.
 */
using UnityEngine;

public class Reposition : MonoBehaviour
{
    [SerializeField] private Transform next;
    private BackgroundMovement background;
    public bool changed;
    private float velocity;
    private int level = 1;
    // Start is called before the first frame update
    void Start()
    {
        background = FindObjectOfType<BackgroundMovement>();
        velocity = background.GetVelocity();
    }

    // Update is called once per frame
    void Update()
    {
        velocity = background.GetVelocity();

       transform.Translate(Vector3.down * Time.deltaTime * velocity);
       if(transform.localPosition.y <= -33.9) 
       {    
        // After ChangeLevel(2), the first tile to wrap gets the transition sprite but keeps its
        // old level, since tileNumber is then 1, so it changes again on its next wrap. The second
        // tile gets level2[0], tileNumber becomes 2, and that tile adopts the new level and stops
        // changing.
        if (level != background.level){
            background.ChangeTile(gameObject.GetComponent<SpriteRenderer>());
            if (background.tileNumber >1)
            {
                level = background.level;
            }
        }
            transform.localPosition = new Vector2 (transform.localPosition.x, next.position.y);
       } 
    }
}
