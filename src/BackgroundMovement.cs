/*
 * Holds the shared road scroll speed and current level. Reposition reads the speed every frame to
 * move each tile, and PlayerController raises or lowers it as fuel changes. When GameMannager
 * moves to a new level, ChangeLevel resets a tile counter. Each tile that wraps afterwards calls
 * ChangeTile for its new sprite: first a transition sprite, then the level's own sprites in order.
 */
using UnityEngine;

public class BackgroundMovement : MonoBehaviour
{
    [SerializeField] private SpriteRenderer[] tiles;
    [SerializeField] private Reposition[] repo;
    [SerializeField] private float velocity = 28;
    [SerializeField] private Sprite[] transition;
    [SerializeField] private Sprite[] level1;
    [SerializeField] private Sprite[] level2;
    [SerializeField] private Sprite[] level3;
    [SerializeField] private Sprite[] level4;
    [SerializeField] private Sprite[] level5;

    /// <summary>
    /// Counts tiles given a new sprite since the last ChangeLevel; while it is 0, the next wrapping
    /// tile gets the transition sprite.
    /// </summary>
    public int tileNumber = 0;
    public int level = 1;

    /// <summary>
    /// Each fuel step changes scroll speed by this much, so the starting 28 drops to 23 when one
    /// fuel is lost.
    /// </summary>
    private int velocityVariation = 5;
    // Start is called before the first frame update
    void Start()
    {
    }
    public float GetVelocity()
    {
        return velocity;
    }
    public void IncreaseVelocity()
    {
        velocity += velocityVariation;
    }
    public void DecreaseVelocity()
    {
        velocity -= velocityVariation;
    }
    public void Stop()
    {
        velocity = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Resetting tileNumber makes the next tile to wrap show the transition sprite for the new
    /// level.
    /// </summary>
    public void ChangeLevel(int newLevel)
    {
        level = newLevel;
        tileNumber = 0;
    }
    public void ChangeTile(SpriteRenderer tile)
    {
        // Level 2 uses transition[0] and levels 3 to 5 use transition[1] to [3], so the transition
        // index is level minus 2; later tiles take levelN[tileNumber-1]. After ChangeLevel(3), the
        // first wrapping tile gets transition[1] and the second gets level3[0], leaving tileNumber
        // at 2.
        switch(level)
        {
            case 1:
                
            break;
            
            case 2:
                if(tileNumber == 0)
                {
                    tile.sprite = transition[0];
                    tileNumber++;
                }else{
                    tile.sprite = level2[tileNumber-1];
                    tileNumber++;
                }
            break;
            
            case 3:
                if(tileNumber == 0)
                {
                    tile.sprite = transition[1];
                    tileNumber++;
                }else{
                    tile.sprite = level3[tileNumber-1];
                    tileNumber++;
                }
            break;
            
            case 4:
                if(tileNumber == 0)
                {
                    tile.sprite = transition[2];
                    tileNumber++;
                }else{
                    tile.sprite = level4[tileNumber-1];
                    tileNumber++;
                }
            break;
            
            case 5:
                if(tileNumber == 0)
                {
                    tile.sprite = transition[3];
                    tileNumber++;
                }else{
                    tile.sprite = level5[tileNumber-1];
                    tileNumber++;
                }
            break;
        }
    }
}
