// Stand-in for 2D Toolkit (tk2d) sprites: sprites keep the name SetSprite gave them, since the art
// is missing (CurrentSprite.name), with colour, scale, flips and sorting order; sliced sprites keep
// their dimensions and clipped sprites their clip rectangle; collections are only referenced; the
// animator plays a clip of frames at its fps and reports completion. Own code written from how the
// game calls them.
using System;
using UnityEngine;

/// What a sprite shows: its name, and bounds (centre, size) that are zero without art.
public class tk2dSpriteDefinition
{
    public string name;
    public Vector3[] boundsData = new Vector3[2];
}

/// A sprite collection: the game only holds references to it.
public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] private string spriteName = "";
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = new Vector3(1f, 1f, 1f);
    [SerializeField] private int _sortingOrder;

    /// The sprite shown now (a fresh definition carrying its name).
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition { name = spriteName }; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public bool FlipX
    {
        get { return _scale.x < 0f; }
        set { if (value != FlipX) _scale = new Vector3(-_scale.x, _scale.y, _scale.z); }
    }

    public int SortingOrder
    {
        get { return _sortingOrder; }
        set { _sortingOrder = value; }
    }

    /// Shows the sprite of that name.
    public void SetSprite(string name)
    {
        spriteName = name ?? "";
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _dimensions = new Vector2(50f, 50f);

    /// Size in pixels.
    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _clipBottomLeft = new Vector2(0f, 0f);
    [SerializeField] private Vector2 _clipTopRight = new Vector2(1f, 1f);

    /// The shown part, in 0..1 of the sprite: x, y from bottom left, then width and height.
    public Rect ClipRect
    {
        get { return new Rect(_clipBottomLeft.x, _clipBottomLeft.y, _clipTopRight.x - _clipBottomLeft.x, _clipTopRight.y - _clipBottomLeft.y); }
        set
        {
            _clipBottomLeft = new Vector2(value.x, value.y);
            _clipTopRight = new Vector2(value.x + value.width, value.y + value.height);
        }
    }
}

/// A tk2d text mesh: text and how many characters show.
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }
}

/// A clip: frameCount frames shown at fps; a Once clip ends after its last frame and reports.
[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Once = 1 }

    public string name = "default";
    public float fps = 30f;
    public int frameCount = 30;
    public WrapMode wrapMode = WrapMode.Once;
}

/// Plays its default clip frame by frame in Update.
public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();

    /// Called when a Once clip has shown its last frame.
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    [NonSerialized] private tk2dSpriteAnimationClip currentClip;
    [NonSerialized] private float clipTime;
    [NonSerialized] private bool playing;

    public void Play()
    {
        Play(DefaultClip ?? new tk2dSpriteAnimationClip());
    }

    public void Play(tk2dSpriteAnimationClip clip)
    {
        currentClip = clip;
        clipTime = 0f;
        playing = true;
    }

    private void Update()
    {
        if (!playing || currentClip == null) return;
        clipTime += Time.deltaTime;
        if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once)
        {
            float length = currentClip.fps > 0f ? currentClip.frameCount / currentClip.fps : 0f;
            if (clipTime >= length)
            {
                playing = false;
                if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
            }
        }
    }
}
