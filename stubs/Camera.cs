// Stand-in for the UnityEngine camera module (not the engine): main camera lookup and perspective projection.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>The first enabled camera, on an active object, tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in EngineHost.all)
					if (c is Camera cam && !cam.destroyed && cam.isActiveAndEnabled && cam.go.tag == "MainCamera") return cam;
				return null;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float aspect => Screen.width / (float)Screen.height;
		public float orthographicSize { get; set; } = 5f;
		public DepthTextureMode depthTextureMode { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

		/// <summary>
		/// Projection here is always perspective and ignores orthographicSize, unlike Unity's
		/// orthographic cameras.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			Vector3 d = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = transform.InverseTransformDirection(position - transform.position);
			float nx = l.x / (l.z * TanHalf * aspect), ny = l.y / (l.z * TanHalf);
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, l.z);
		}
	}
}
