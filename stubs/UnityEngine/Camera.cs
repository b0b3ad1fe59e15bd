// Stand-in for Unity: Camera (orthographic or perspective projection over the screen), Screen, Ray.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		/// <summary>
		/// This stub ignores the fullscreen argument, whereas Unity's SetResolution also switches
		/// full-screen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.Objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera && camera.isActiveAndEnabled && go.tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		float aspect => (float)Screen.width / Screen.height;
		float tanHalfFov => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float nx = 2f * pos.x / Screen.width - 1f;
			float ny = 2f * pos.y / Screen.height - 1f;
			Quaternion rot = transform.rotation;
			if (orthographic)
			{
				Vector3 local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
				return new Ray(transform.position + rot * local, rot * Vector3.forward);
			}
			Vector3 dir = rot * new Vector3(nx * tanHalfFov * aspect, ny * tanHalfFov, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx, ny;
			if (orthographic)
			{
				nx = local.x / (orthographicSize * aspect);
				ny = local.y / orthographicSize;
			}
			else
			{
				nx = local.x / (local.z * tanHalfFov * aspect);
				ny = local.y / (local.z * tanHalfFov);
			}
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
