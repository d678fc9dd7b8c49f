// Stand-in for UnityEngine.Camera: orthographic (and simple perspective) projection between world, viewport and screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Projection uses only the transform, orthographicSize or fieldOfView, and aspect, with no
    /// clip planes or projection matrix, unlike Unity. There is no public orthographic property, so
    /// m_Orthographic changes only through serialized data. In perspective, depths at or below zero
    /// are treated as 1e-6.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic = true;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_Aspect = -1f;
        [SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float aspect
        {
            get { return m_Aspect > 0 ? m_Aspect : (pixelHeight > 0 ? pixelWidth / (float)pixelHeight : 1f); }
            set { m_Aspect = value; }
        }
        public Rect pixelRect
        {
            get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
            set { m_Rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public int pixelWidth { get { return (int)Math.Round(m_Rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)Math.Round(m_Rect.height * Screen.height); } }


        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var o in Engine.FindObjects(typeof(Camera), false)) if (((Camera)o).enabled) list.Add((Camera)o);
                return list.ToArray();
            }
        }

        // camera space: x right, y up, z forward (no scale)
        Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

        float HalfHeightAt(float z)
        {
            return m_Orthographic ? m_OrthographicSize : Math.Max(1e-6f, z) * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = ToCamera(position);
            float hh = HalfHeightAt(d.z), hw = hh * aspect;
            return new Vector3((d.x / hw + 1f) * 0.5f, (d.y / hh + 1f) * 0.5f, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeightAt(position.z), hw = hh * aspect;
            return FromCamera(new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // the world rectangle this camera shows at distance z (rotation ignored)
        internal Rect ViewRect(float z)
        {
            float hh = HalfHeightAt(z), hw = hh * aspect;
            Vector3 p = transform.position;
            return new Rect(p.x - hw, p.y - hh, hw * 2f, hh * 2f);
        }
    }
}
