// Stand-in for UnityEngine renderers and graphics assets: Renderer, SpriteRenderer, MeshRenderer, Sprite, Texture2D, ParticleSystem, Animator.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Bounds m_LocalBounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>Local bounds of what is drawn (the host or a sprite stand-in sets them).</summary>
        public virtual Bounds localBounds { get { return m_LocalBounds; } set { m_LocalBounds = value; } }

        public Bounds bounds
        {
            get
            {
                Bounds lb = localBounds;
                Vector3 e = lb.extents;
                var b = new Bounds(transform.TransformPoint(lb.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(lb.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        /// <summary>Drawn and inside the view of an enabled camera.</summary>
        public bool isVisible
        {
            get
            {
                // Visibility here is only a test of the world x/y box against each camera's view
                // rect at the box centre's depth. Unity instead reports whether any camera, the
                // Scene view included, rendered it.
                if (!m_Enabled || !gameObject.activeInHierarchy) return false;
                Bounds b = bounds;
                Rect r = new Rect(b.min.x, b.min.y, b.size.x, b.size.y);
                foreach (var cam in Camera.allCameras)
                {
                    Rect v = cam.ViewRect(b.center.z - cam.transform.position.z);
                    if (r.xMax >= v.xMin && r.xMin <= v.xMax && r.yMax >= v.yMin && r.yMin <= v.yMax) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }

        public override Bounds localBounds
        {
            get { return m_Sprite != null ? m_Sprite.bounds : base.localBounds; }
            set { base.localBounds = value; }
        }
    }

    public class Texture : Object
    {
        [SerializeField] int m_Width, m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size of PNG or JPEG data (the pixels are not decoded); false for other data (8x8 as Unity).</summary>
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w, h;
            if (ImageSize(data, out w, out h))
            {
                width = w;
                height = h;
                return true;
            }
            width = 8; height = 8;
            return false;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class Sprite : Object
    {
        [SerializeField] Rect m_Rect;
        [SerializeField] Vector2 m_Pivot;
        [SerializeField] float m_PixelsPerUnit = 100f;

        public Bounds bounds
        {
            get
            {
                Vector2 size = m_Rect.size / m_PixelsPerUnit;
                Vector2 c = (m_Rect.size * 0.5f - m_Pivot) / m_PixelsPerUnit;
                return new Bounds(new Vector3(c.x, c.y, 0f), new Vector3(size.x, size.y, 0.2f));
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                m_Rect = rect,
                m_PixelsPerUnit = pixelsPerUnit,
                m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                name = texture != null ? texture.name : ""
            };
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] bool m_Playing;
        [SerializeField] float m_Started;
        /// <summary>How long a play lasts before its particles are gone (Unity's default is 5 s).</summary>
        [SerializeField] float m_Duration = 5f;

        public void Play() { Play(true); }
        public void Play(bool withChildren) { Each(withChildren, p => { p.m_Playing = true; p.m_Started = (float)Time.timeD; }); }
        public void Stop() { Stop(true); }
        /// <summary>
        /// Stop clears the playing flag, so IsAlive turns false at once. Unity's Stop by default
        /// only ends emission, and the system stays alive until its particles die.
        /// </summary>
        public void Stop(bool withChildren) { Each(withChildren, p => { p.m_Playing = false; }); }
        public bool IsAlive(bool withChildren)
        {
            bool alive = false;
            // Liveness is only the time since Play against m_Duration, so even a system Unity
            // would loop counts as dead 5 s after Play by default.
            Each(withChildren, p => alive |= p.m_Playing && (float)Time.timeD - p.m_Started < p.m_Duration);
            return alive;
        }

        void Each(bool withChildren, Action<ParticleSystem> a)
        {
            if (!withChildren)
            {
                a(this);
                return;
            }
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
        }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>Nothing plays a state here, so the hash is always 0.</summary>
        public int nameHash { get { return 0; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }

        /// <summary>
        /// Any name is accepted and its value only stored. Unity warns about a parameter the
        /// controller lacks, and its state machine may change state on the value.
        /// </summary>
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }
}
