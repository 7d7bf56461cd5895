// Stand-in for HOTween's HOPath: a behaviour holding the path points the host fills in, and the
// path plug-in (a copy of those points) that HOTween.To moves a Transform along.
using UnityEngine;

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public Vector3[] points;

        public Vector3[] GetPoints()
        {
            return points ?? new Vector3[0];
        }

        public PlugVector3Path MakePlugVector3Path()
        {
            return new PlugVector3Path(GetPoints());
        }
    }

    public class PlugVector3Path
    {
        internal readonly Vector3[] points;

        internal PlugVector3Path(Vector3[] points)
        {
            this.points = (Vector3[])points.Clone();
        }
    }
}
