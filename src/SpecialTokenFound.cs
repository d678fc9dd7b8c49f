/*
 * Moves a pooled token sprite so that it pops upward, drifts sideways, spins and fades out over
 * five seconds, then despawns. SetDestino has to run after spawning, since it fetches the sprite
 * that Update colours and resets all motion state.
 */
using UnityEngine;
using PathologicalGames;

public class SpecialTokenFound : MonoBehaviour
{
    private float Accel;

    public LevelObjective Destino;

    public float Lerp;

    public Vector3 OriginalPosition;
    private bool PullDown;
    private float RandomPosition;
    private float XRot;
    private float YRot;
    private tk2dSprite sprite;
    private float YMax;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Lerp grows by 0.2 per second, so the sprite is fully clear and despawned after 5 s.
        Lerp += Time.deltaTime * 0.2f;
        sprite.color = Color.Lerp(Color.white, new Color32(255, 255, 255, 0), Lerp);
        if (Lerp >= 1) Completed();

        transform.position = new Vector3(transform.position.x + RandomPosition * Time.deltaTime * 5, transform.position.y + Accel * Time.deltaTime, transform.position.z);
        transform.Rotate(XRot * Time.deltaTime, YRot * Time.deltaTime, 0);

        // Upward speed grows by 2200 units per second each second until the token first passes
        // YMax.
        if (!PullDown)
            Accel += 550 * Time.deltaTime * 4;

        // The 2720 pull works only while the token is above YMax, so the token turns back, and
        // once below YMax it keeps a steady downward speed.
        if (transform.position.y > YMax)
        {
            PullDown = true;
            Accel -= 680 * Time.deltaTime * 4;
        }
    }

    public void SetDestino(string _sprite)
    {
        OriginalPosition = gameObject.transform.position;

        sprite = gameObject.GetComponent<tk2dSprite>();
        sprite.SetSprite(_sprite);

        gameObject.transform.localScale = Vector3.one;

        Lerp = 0;
        RandomPosition = Random.Range(-40, 40);
        XRot = Random.Range(-150, 150);
        YRot = Random.Range(-150, 150);

        PullDown = false;

        // The peak is 50 to 149 units above the start, because the integer Random.Range excludes
        // its top value.
        YMax = transform.position.y + Random.Range(50, 150);

        Accel = 0;

        // Runs one step at once, so the first rendered frame already has the new sprite and
        // colour.
        Update();
    }

    private void Completed()
    {
        PoolManager.Pools["BoardItems"].Despawn(transform);
    }

    public void Awake()
    {
    }
}
