// Stand-in for the Unity engine (not the real thing): camera, physics bodies, art and sound.
// No physics and no rendering run here: the host moves bodies and sends the physics messages.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		private const float campoVertical = 60;

		public static Camera main
		{
			get { return Motor.objetos.Select(objeto => objeto.GetComponent<Camera>()).FirstOrDefault(camara => camara != null); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, Direccion(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + Direccion(position) * position.z;
		}

		// A pinhole camera: the direction through a screen point, one unit deep along the view.
		private Vector3 Direccion(Vector3 punto)
		{
			float tangente = MathF.Tan(campoVertical * MathF.PI / 360);
			return transform.rotation * new Vector3((2 * punto.x / Screen.width - 1) * tangente * Screen.width / Screen.height,
				(2 * punto.y / Screen.height - 1) * tangente, 1);
		}
	}

	public class Collider : Component
	{
		private const float radio = 0.5f;

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 centro = transform.position - ray.origin;
			float cerca = Vector3.Dot(centro, ray.direction);
			float lejos2 = Vector3.Dot(centro, centro) - cerca * cerca;
			if(cerca < 0 || lejos2 > radio * radio || cerca - MathF.Sqrt(radio * radio - lejos2) > maxDistance)
			{
				return false;
			}
			hitInfo.transform = transform;
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity;

		// The push given to the body, kept so that the host can tell a throw and its way.
		public Vector3 fuerza;

		public void AddForce(float x, float y, float z)
		{
			fuerza = fuerza + new Vector3(x, y, z);
		}

		public void Sleep()
		{
		}

		public void WakeUp()
		{
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class GUIStyle
	{
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine("sound: " + name);
		}
	}
}
