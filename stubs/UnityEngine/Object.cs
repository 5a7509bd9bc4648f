// Stand-in for the Unity engine (not the real thing): objects, components and scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool destruido;

		public static implicit operator bool(Object objeto)
		{
			return objeto != null && !objeto.destruido;
		}

		public static void Destroy(Object objeto, float segundos = 0)
		{
			// When its time comes, only a GameObject leaves the scene list. A destroyed component
			// is just flagged, stays on its object and still gets its calls, unlike Unity, which
			// removes it.
			Motor.destrucciones.Add((objeto, Motor.hora + segundos));
		}

		public static Object Instantiate(Object original)
		{
			GameObject modelo = (GameObject)original;
			GameObject copia = new GameObject(modelo.name + "(Clone)");
			copia.componentes.Clear();
			foreach(Component componente in modelo.componentes)
			{
				// Each component is a shallow copy whose fields still point where the original's
				// did, even at the original object, unlike Unity, which points references within
				// the copied object at the copy.
				copia.Agregar(componente.Copiar());
			}
			return copia;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copia = (GameObject)Instantiate(original);
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			return copia;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> componentes = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Motor.objetos.Add(this);
		}

		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		public static GameObject Find(string name)
		{
			return Motor.objetos.FirstOrDefault(objeto => objeto.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Agregar(new T());
		}

		internal Component Agregar(Component componente)
		{
			componente.gameObject = this;
			componentes.Add(componente);
			return componente;
		}

		public T GetComponent<T>() where T : Component
		{
			return componentes.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach(MonoBehaviour script in componentes.OfType<MonoBehaviour>().ToList())
			{
				Motor.Llamar(script, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		internal Component Copiar()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 InverseTransformPoint(float x, float y, float z)
		{
			return Quaternion.Inverse(rotation) * (new Vector3(x, y, z) - position);
		}
	}
}
