// Stand-in for Unity: BoxCollider, Rigidbody, Physics.Raycast (nearest hit, layer mask, Rigidbody rule), LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }

		// Unity's rule: the Rigidbody's transform where the collider has one in its parents.
		public Transform transform
		{
			get
			{
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody>() != null)
						return t;
				return collider.transform;
			}
		}
	}

	public static class LayerMask
	{
		/// <summary>
		/// Layers come from this fixed table, not from the project settings that Unity reads.
		/// </summary>
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "PickingPlane", 8 }, { "SelectableObject", 9 }, { "InGameSelection", 10 },
		};

		public static int NameToLayer(string layerName)
		{
			return s_Layers.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			bool isHit = false;
			foreach (GameObject go in EngineHost.Objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (!box || !box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				if (IntersectBox(ray, box, out float distance) && distance <= nearest)
				{
					nearest = distance;
					isHit = true;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = box };
				}
			}
			return isHit;
		}

		// Slab test in the collider's local space; the parameter stays the world distance along the ray.
		static bool IntersectBox(Ray ray, BoxCollider box, out float distance)
		{
			Transform t = box.transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 scale = t.lossyScale;
			Vector3 o = inv * (ray.origin - t.position);
			Vector3 d = inv * ray.direction;
			float[] origin = { o.x / scale.x - box.center.x, o.y / scale.y - box.center.y, o.z / scale.z - box.center.z };
			float[] dir = { d.x / scale.x, d.y / scale.y, d.z / scale.z };
			float[] half = { box.size.x / 2f, box.size.y / 2f, box.size.z / 2f };
			// Starting at zero gives a hit at distance 0 when the ray begins inside the box, where
			// Unity's raycast does not detect a collider that contains its origin.
			float tMin = 0f, tMax = float.MaxValue;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (Math.Abs(origin[i]) > half[i])
						return false;
					continue;
				}
				float t1 = (-half[i] - origin[i]) / dir[i];
				float t2 = (half[i] - origin[i]) / dir[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax)
					return false;
			}
			distance = tMin;
			return true;
		}
	}
}
