// A plain stand-in for the Unity engine: box colliders, the raycast and the camera.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector2 a = (Vector2)transform.position + offset, b = (Vector2)other.transform.position + other.offset;
			Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
			// The test is axis-aligned only: the boxes' rotation is ignored here, while in Unity
			// it turns them.
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled box that the ray enters.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.objects)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (!box || !box.enabled || g.isAsset || !g.activeInHierarchy) continue;
				Vector3 c = box.transform.position + box.center, s = box.transform.lossyScale;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] mid = { c.x, c.y, c.z }, half = { Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2, Math.Abs(box.size.z * s.z) / 2 };
				// With enter starting at 0, a box that holds the ray's origin is hit at distance
				// 0, while Unity does not detect colliders that contain the origin.
				float enter = 0, leave = float.MaxValue;
				for (int i = 0; i < 3 && enter <= leave; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (Math.Abs(o[i] - mid[i]) > half[i]) enter = float.MaxValue;
						continue;
					}
					float t1 = (mid[i] - half[i] - o[i]) / d[i], t2 = (mid[i] + half[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					leave = Math.Min(leave, Math.Max(t1, t2));
				}
				if (enter <= leave && enter < nearest)
				{
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

	/// <summary>
	/// An orthographic view: the screen spans position +- orthographicSize * aspect in x and
	/// +- orthographicSize in y.
	/// </summary>
	public class Camera : Behaviour
	{
		Matrix4x4? customProjection;

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 projectionMatrix
		{
			get { return customProjection ?? Matrix4x4.Scale(new Vector3(1 / (orthographicSize * aspect), 1 / orthographicSize, -1)); }
			set { customProjection = value; }
		}
		public void ResetProjectionMatrix() { customProjection = null; }
		public void ResetWorldToCameraMatrix() { }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = transform.position;
			// The orthographic flag and the camera's rotation are ignored, so the ray always
			// points along +z.
			return new Ray(new Vector3(p.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect, p.y + (position.y / Screen.height * 2 - 1) * orthographicSize, p.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(((position.x - p.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((position.y - p.y) / orthographicSize + 1) / 2 * Screen.height, position.z - p.z);
		}
	}
}
