// Stand-in for the Unity engine (not the real thing): the frame loop, scenes, GUI, input and the static services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine, not in Unity's API: the scenes in build order, a frame, the input and what was drawn.
	public static class Motor
	{
		/// <summary>
		/// Each frame advances time by this fixed step, scaled by Time.timeScale, unlike Unity,
		/// whose deltaTime follows the real time between frames.
		/// </summary>
		public const float paso = 0.02f;

		public static List<(string nombre, Action construir)> escenas;
		public static readonly List<string> dibujado = new List<string>();
		public static Vector2? clic;
		public static string tecleado;

		internal static readonly List<GameObject> objetos = new List<GameObject>();
		internal static readonly List<(Object objeto, double hora)> destrucciones = new List<(Object, double)>();
		internal static double hora;
		private static readonly HashSet<MonoBehaviour> iniciados = new HashSet<MonoBehaviour>();
		internal static int escenaPedida;

		public static void Iniciar(params (string nombre, Action construir)[] escenasEnOrden)
		{
			escenas = escenasEnOrden.ToList();
			objetos.Clear();
			destrucciones.Clear();
			PlayerPrefs.valores.Clear();
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}

		// Prefabs are kept aside from the scene: Find does not see them and they do not run.
		public static GameObject Prefabricado(GameObject objeto)
		{
			objetos.Remove(objeto);
			return objeto;
		}

		public static void Fotograma()
		{
			if(escenaPedida >= 0)
			{
				objetos.ForEach(objeto => objeto.destruido = true);
				objetos.Clear();
				Application.loadedLevel = escenaPedida;
				escenaPedida = -1;
				escenas[Application.loadedLevel].construir();
			}
			Time.deltaTime = paso * Time.timeScale;
			hora += Time.deltaTime;
			List<MonoBehaviour> scripts = objetos.SelectMany(objeto => objeto.componentes.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour script in scripts.Where(script => iniciados.Add(script)))
			{
				Llamar(script, "Start");
			}
			scripts.ForEach(script => Llamar(script, "Update"));
			dibujado.Clear();
			GUI.matrix = Matrix4x4.identity;
			scripts.ForEach(script => Llamar(script, "OnGUI"));
			clic = null;
			tecleado = null;
			Input.touches = new Touch[0];
			foreach(var destruccion in destrucciones.Where(destruccion => destruccion.hora <= hora).ToList())
			{
				destrucciones.Remove(destruccion);
				destruccion.objeto.destruido = true;
				objetos.Remove(destruccion.objeto as GameObject);
			}
		}

		internal static void Llamar(MonoBehaviour script, string metodo, object valor = null)
		{
			MethodInfo llamada = script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(!script.gameObject || llamada == null)
			{
				return;
			}
			try
			{
				llamada.Invoke(script, llamada.GetParameters().Length == 0 ? null : new[] { valor });
			}
			catch(TargetInvocationException error)
			{
				Debug.Log(error.InnerException);
			}
		}

		// Records what is drawn where, placed by GUI.matrix, and gives back that place.
		internal static Rect Dibujar(string que, Rect rect)
		{
			Vector3 desde = GUI.matrix.MultiplyPoint(new Vector3(rect.x, rect.y, 0));
			Vector3 hasta = GUI.matrix.MultiplyPoint(new Vector3(rect.x + rect.width, rect.y + rect.height, 0));
			Rect colocado = new Rect(desde.x, desde.y, hasta.x - desde.x, hasta.y - desde.y);
			dibujado.Add(que + " " + colocado);
			return colocado;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Motor.Dibujar("texture " + image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Motor.Dibujar("label \"" + text + "\"", position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Boton(text == "" ? "button" : "button \"" + text + "\"", position);
		}

		public static bool Button(Rect position, Texture2D image, GUIStyle style)
		{
			return Boton("button " + image.name, position);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			text += Motor.tecleado;
			Motor.tecleado = null;
			text = text.Length > maxLength ? text.Substring(0, maxLength) : text;
			Motor.Dibujar("field \"" + text + "\"", position);
			return text;
		}

		private static bool Boton(string que, Rect position)
		{
			Rect colocado = Motor.Dibujar(que, position);
			if(Motor.clic is Vector2 clic && colocado.Contains(clic))
			{
				Motor.clic = null;
				return true;
			}
			return false;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Motor.escenaPedida = index;
		}

		public static void LoadLevel(string name)
		{
			// An unknown name gives index -1, which loads nothing and reports nothing, unlike
			// Unity, which logs an error.
			LoadLevel(Motor.escenas.FindIndex(escena => string.Equals(escena.nombre, name, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// This prints the address instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed, unlike Unity, where these values follow the real display.
		/// </summary>
		public static int width = 400;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Motor.Iniciar clears them, unlike Unity, which saves them
		/// between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return valores.TryGetValue(key, out object valor) && valor is int entero ? entero : 0;
		}

		public static void SetInt(string key, int value)
		{
			valores[key] = value;
		}

		public static string GetString(string key)
		{
			return valores.TryGetValue(key, out object valor) ? valor as string : "";
		}

		public static void SetString(string key, string value)
		{
			valores[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
