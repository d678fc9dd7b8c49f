/*
 * Provides pooled floating popups for XP gains and coin or gem spending. Each popup moves by 100 ×
 * Speed units per second, starts fading once TimeToDisappear reaches 1 s, and despawns itself to
 * "GardenPool" when the label alpha reaches 0. Because pooled objects are reused, OnSpawned resets
 * scale, timer and alpha. The static spawners then set text, speed and lifetime after Spawn
 * returns.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class XP_win : MonoBehaviour
{
    public float TimeToDisappear = 2f;
    public float Speed = 1f;

    float DefaultTimeToDesappear;

    public static GameObject prefabXP_win;

    TextMeshPro labelAmmount;
    tk2dSprite spriteXPup;

    void Awake()
    {
        labelAmmount = GetComponentInChildren<TextMeshPro>();
        spriteXPup = GetComponentInChildren<tk2dSprite>();

        // Captures the inspector value so each reuse restarts with the same lifetime.
        DefaultTimeToDesappear = TimeToDisappear;
    }

    public void OnSpawned()
    {
        transform.localScale = Vector3.one;

        TimeToDisappear = DefaultTimeToDesappear;

            labelAmmount.color = new Color(labelAmmount.color.r, labelAmmount.color.g, labelAmmount.color.b, 1);
            spriteXPup.color = new Color(1,1,1,1);

    }

        void Update()
        {
            TimeToDisappear -= Time.deltaTime;

            gameObject.transform.Translate(0, Time.deltaTime * 100 * Speed, 0);

            if (TimeToDisappear <= 1)
            {
                labelAmmount.color = new Color(labelAmmount.color.r, labelAmmount.color.g, labelAmmount.color.b, labelAmmount.color.a - Time.deltaTime);
                // The sprite's alpha follows the label's alpha, so both fade together.
                spriteXPup.color = new Color(1, 1, 1, labelAmmount.color.a - Time.deltaTime);
            }

        // With the default lifetime of 2 s, fading starts at 1 s and the popup despawns about 1 s
        // later.
        if (labelAmmount.color.a <= 0)
            {
                PathologicalGames.PoolManager.Pools["GardenPool"].Despawn(gameObject.transform);
            }

        }


    public static void SpawnXP(Vector3 position, int ammount) 
	{
        // At the maximum level, no popup is shown and no XP is granted.
        if (Main.main.player.XPLevel >=  Main.MaxXPLevel)
        {
            return;
        }

        Transform _clone = PathologicalGames.PoolManager.Pools["GardenPool"].Spawn("XP_win");

        XP_win popup = _clone.GetComponent<XP_win>();

        popup.labelAmmount.text = "+ " + ammount.ToString();
        popup.Speed = 3;
        _clone.position = position;

	    Main.main.player.GanhouXP(ammount);
	}

    public static void SpawnCoin(Vector3 position, int ammount)
    {
        Transform _clone = PathologicalGames.PoolManager.Pools["GardenPool"].Spawn("Coin_use");

        XP_win popup = _clone.GetComponent<XP_win>();

        popup.labelAmmount.text = "- " + ammount.ToString();
        popup.Speed = 0.5f;
        _clone.position = position;
        popup.TimeToDisappear = 2.5f;

        // Scales in from 0 after 0.2 s over 0.5 s, then shrinks from 1.5 s to 2.0 s. Fading starts
        // at 1.5 s of the 2.5 s lifetime.
        popup.transform.localScale = new Vector3(0,0,1);
        popup.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutSine).SetDelay(0.2f);
        popup.transform.DOScale(new Vector3(0, 0, 1), 0.5f).SetEase(Ease.InBack).SetDelay(1.5f);
    }

    public static void SpawnGem(Vector3 position, int ammount)
    {
        Transform _clone = PathologicalGames.PoolManager.Pools["GardenPool"].Spawn("Gem_use");

        XP_win popup = _clone.GetComponent<XP_win>();

        popup.labelAmmount.text = "- " + ammount.ToString();
        // A negative speed moves the popup down. With a 1 s lifetime it starts fading immediately.
        popup.Speed = -0.5f;
        _clone.position = position;
        popup.TimeToDisappear = 1f;
    }
}
