// Stand-in for Unity's orthographic camera and 2-D physics: screen/world conversion, box
// colliders, and a point query of the colliders under a touch, nearest the camera first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera[] allCameras
        {
            get { return Engine.components.OfType<Camera>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray(); }
        }

        public static int allCamerasCount
        {
            get { return allCameras.Length; }
        }

        public static Camera main
        {
            // This gives the first active, enabled camera, without checking for the MainCamera tag
            // that Unity requires.
            get { return allCameras.FirstOrDefault(); }
        }

        float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            // This always uses the orthographic mapping: the orthographic flag and the camera's
            // rotation are never read.
            return new Vector3(eye.x + (point.x / Screen.width * 2 - 1) * HalfWidth,
                               eye.y + (point.y / Screen.height * 2 - 1) * orthographicSize,
                               eye.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            return new Vector3(((point.x - eye.x) / HalfWidth + 1) / 2 * Screen.width,
                               ((point.y - eye.y) / orthographicSize + 1) / 2 * Screen.height,
                               point.z - eye.z);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point)
        {
            // Every point gives false here, so BoxCollider2D is the only shape a query can hit.
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 s = transform.lossyScale;
            Vector3 p = transform.position;
            float cx = p.x + offset.x * s.x;
            float cy = p.y + offset.y * s.y;
            // Rotation is ignored here, unlike Unity.
            return Mathf.Abs(point.x - cx) <= Mathf.Abs(size.x * s.x) / 2 && Mathf.Abs(point.y - cy) <= Mathf.Abs(size.y * s.y) / 2;
        }
    }

    public static class Physics2D
    {
        // Only the point query (a zero direction) is used: the active colliders on a layer in the
        // mask that hold the point, the smallest z (nearest the camera) first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<Collider2D> hits = Engine.components.OfType<Collider2D>()
                .Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy
                            && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(origin))
                .OrderBy(c => c.transform.position.z).ToList();
            return hits.Select(c => new RaycastHit2D { point = origin, collider = c }).ToArray();
        }
    }
}
