// Stand-in for Unity's 2D physics (the host, not rebuilt): point and ray tests against boxes on the project's layers.
using System;

namespace UnityEngine {

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) {
			foreach(GameObject o in Engine.objects) {
				Collider2D c = o.collider2D;
				if (c && o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0 && c.OverlapPoint(point)) {
					return c;
				}
			}
			return null;
		}

		// tests points along the segment, a tenth of its length apart
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			for (int i = 0; i <= 10 && ! hit; i++) {
				hit.collider = OverlapPoint(origin + direction * (distance * i / 10), layerMask);
			}
			return hit;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) {
			return hit.collider;
		}
	}

	public class Collider2D : Component {
		virtual public bool OverlapPoint(Vector2 point) {
			return false;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		// the box is centred on its object and scaled with it
		override public bool OverlapPoint(Vector2 point) {
			Vector3 centre = transform.position, scale = transform.lossyScale;
			return Mathf.Abs(point.x - centre.x) < size.x * scale.x / 2 && Mathf.Abs(point.y - centre.y) < size.y * scale.y / 2;
		}
	}

	public struct LayerMask {
		// the project's layers (a project setting)
		static readonly string[] LAYERS = { "Default", "Wall" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(LAYERS, layerName);
		}
	}
}
