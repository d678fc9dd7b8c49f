/*
 * Shows a hint arrow at a point, turned and bouncing in one of four directions. It fades in,
 * holds, fades out, and then hides itself. Show resets the timer, transparency and tweens, so
 * calling it again restarts the hint.
 */
using UnityEngine;
using DG.Tweening;

public class HintArrow : MonoBehaviour
{
    public tk2dSprite Arrow;

    public float TickCount;

	// Use this for initialization
	void Start () 
    {
	
	}

	// Update is called once per frame
	void Update () 
    {
        // Before 5 s the alpha rises one unit per second, full after 1 s; after that it falls at
        // the same rate.
        Arrow.color = TickCount < 5 ? new Color(1, 1, 1, Mathf.Clamp(Arrow.color.a + Time.deltaTime, 0, 1)) : new Color(1, 1, 1, Mathf.Clamp(Arrow.color.a - Time.deltaTime, 0, 1));
        // Starting from full alpha at 5 s, the alpha reaches zero near 6 s, when the object hides
        // and its tweens stop.
        if (TickCount > 5)
        {
            if (Arrow.color.a == 0)
            {
                gameObject.SetActive(false);
                DOTween.Kill(transform);
            }
        }
        TickCount += Time.deltaTime;
	}

    public HintArrowDirection Direction;

    public void Show(HintArrowDirection _dir, Vector3 _position)
    {
        Direction = _dir;

        gameObject.transform.position = _position;

        gameObject.SetActive(true);

        Arrow.color = new Color(1, 1, 1, 0);

        TickCount = 0;

        // The moves are relative, so an earlier bounce left running would add to this one.
        DOTween.Kill(transform);

        switch(_dir)
        {
            case HintArrowDirection.Left:
                // Rotations assume the sprite points right at 0 degrees.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
                // Ten yoyo loops of 1 s make five trips out and back, ending at the start after 10
                // s.
                transform.DOLocalMoveX(-50, 1).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine); 
                break;
            case HintArrowDirection.Right:
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                transform.DOLocalMoveX(50, 1).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);    
                break;
            case HintArrowDirection.Up:
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
                transform.DOLocalMoveY(50, 1).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);    
                break;
            case HintArrowDirection.Down:
                transform.DOLocalMoveY(-50, 1).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);    
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 270);
                break;
        }
    }


}
