// Stand-in for Grid Framework (GridFramework.Grids): a rectangular grid laid in its object's local
// space, one cell Spacing wide; GridToWorld turns grid coordinates into a world position through
// the object's transform. Own code.
using UnityEngine;

namespace GridFramework.Grids
{
    public class RectGrid : MonoBehaviour
    {
        [SerializeField] private Vector3 spacing = new Vector3(1f, 1f, 1f);

        /// The size of one cell along each axis.
        public Vector3 Spacing
        {
            get { return spacing; }
            set { spacing = value; }
        }

        public Vector3 GridToWorld(Vector3 gridPoint)
        {
            var local = new Vector3(gridPoint.x * spacing.x, gridPoint.y * spacing.y, gridPoint.z * spacing.z);
            return transform.TransformPoint(local);
        }
    }
}
