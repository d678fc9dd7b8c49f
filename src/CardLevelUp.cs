/*
 * Shrinks a level-up card's sprite until it fits the card, then shifts it vertically by an amount
 * tied to how much it shrank.
 */
using UnityEngine;

public class CardLevelUp : MonoBehaviour
{
    public tk2dSprite sprite;
    public GameObject NameBar;
    
    void Start()
    {
    }

    void Update()
    {
    }

    public void FitSprite()
    {
        // Scale drops by 0.01 per step on all axes until the second bounds entry, times the scale,
        // is at most 184 wide and 144 high.
        while (sprite.CurrentSprite.boundsData[1].x * sprite.transform.localScale.x > 184)
            sprite.transform.localScale = new Vector3(sprite.transform.localScale.x - 0.01f, sprite.transform.localScale.y - 0.01f, sprite.transform.localScale.z - 0.01f);
        while (sprite.CurrentSprite.boundsData[1].y * sprite.transform.localScale.y > 144)
            sprite.transform.localScale = new Vector3(sprite.transform.localScale.x - 0.01f, sprite.transform.localScale.y - 0.01f, sprite.transform.localScale.z - 0.01f);
        // Each 0.1 of lost scale moves the sprite 5 units down; at scale 0.8, Diff = 0.2 * -20 /
        // 0.4 = -10.
        float Diff = 1 - sprite.transform.localScale.y;
        Diff = Diff * -20f / 0.4f;
        sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, sprite.transform.localPosition.y + Diff, sprite.transform.localPosition.z);
    }
}
