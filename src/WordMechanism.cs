/*
 * Cycles three sprite renderers toward the target sprite of each SpritePool in a
 * SpriteCombinaison. Reset shows the first sprite of each pool. Each NextSprite call advances the
 * first cube not yet on its target by one pool entry, using one shared index that restarts at zero
 * whenever a cube lands on its target. NextSprite returns true only when all three cubes match
 * their targets.
 */
using VALDAFEN;
using UnityEngine;

public class WordMechanism : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer leftCube;
    [SerializeField]
    SpriteRenderer centerCube;
    [SerializeField]
    SpriteRenderer rightCube;

    SpriteCombinaison combinaison;

    int currentIndex;

    void Start()
    {
        SetSprite(leftCube, null);
        SetSprite(centerCube, null);
        SetSprite(rightCube, null);
    }

    /// <summary>
    /// Must run before NextSprite, which reads the stored combinaison.
    /// </summary>
    public void Reset(SpriteCombinaison combinaison)
    {
        this.combinaison = combinaison;
        SetSprite(leftCube, combinaison.combinaison[0].pool[0]);
        SetSprite(centerCube, combinaison.combinaison[1].pool[0]);
        SetSprite(rightCube, combinaison.combinaison[2].pool[0]);
        currentIndex = 0;
    }

    /// <summary>
    /// Trace for a left pool a, b, c with target c: after Reset, three calls show a, b and then c.
    /// The third call matches, resets the index and goes on to check the center cube in that same
    /// call.
    /// </summary>
    public bool NextSprite()
    {
        if (!SetSpritePattern(leftCube, combinaison.combinaison[0]))
        {
            return false;
        }

        if (!SetSpritePattern(centerCube, combinaison.combinaison[1]))
        {
            return false;
        }

        if (!SetSpritePattern(rightCube, combinaison.combinaison[2]))
        {
            return false;
        }

        return true;
    }
    private bool SetSpritePattern(SpriteRenderer cube, SpritePool pool)
    {
        // A cube already on its target is skipped and counts as a match.
        if (GetSprite(cube) != pool.sprite)
        {
            SetSprite(cube, pool.pool[currentIndex]);
            currentIndex++;
            var success = GetSprite(cube) == pool.sprite;
            if (success)
            {
                currentIndex = 0;
            }
            return success;
        }
        return true;
    }
    public Sprite GetSprite(SpriteRenderer spriteRenderer)
    {
        return spriteRenderer.sprite;
    }
    
    
    public void SetSprite(SpriteRenderer spriteRenderer, Sprite value)
    {
        spriteRenderer.sprite = value;
    }
}
