// The host example: builds the game's three scenes as the Unity editor keeps them and plays them from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Anfitrion
{
	private const string ayuda = "commands: type TEXT | click X Y | touch began|moved|ended X Y | roll PIN... | wait SECONDS";

	/// <summary>
	/// Reads commands until the end of input; an unknown command, a missing argument or a bad
	/// number throws and prints the help, and the scene is printed again after every line, failed
	/// or not.
	/// </summary>
	public static void Main()
	{
		Iniciar();
		Mostrar();
		string linea;
		while((linea = Console.ReadLine()) != null)
		{
			try
			{
				Ejecutar(linea);
			}
			catch(Exception)
			{
				Console.WriteLine(ayuda);
			}
			Mostrar();
		}
	}

	// Unity starts the first scene of the build.
	public static void Iniciar()
	{
		// This only asks for scene 0. The Fotograma after it builds that scene and runs its first
		// Start, Update and OnGUI, so Mostrar has something to print.
		Motor.Iniciar(("MenuNick", EscenaNick), ("MenuPrincipal", EscenaMenu), ("JuegoBolos", EscenaJuego));
		Motor.Fotograma();
	}

	public static void Ejecutar(string linea)
	{
		// An empty line leaves no parts, so partes[0] throws and the help is printed.
		string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int fotogramas = 1;
		switch(partes[0])
		{
			case "type":
				// Keeps the rest of the raw line with its inner spaces, so "type a b" types "a b";
				// a bare "type" throws.
				Motor.tecleado = linea.Substring(linea.IndexOf("type") + 5);
				break;
			case "click":
				Motor.clic = new Vector2(Numero(partes[1]), Numero(partes[2]));
				break;
			case "touch":
				Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(partes[1], true), position = new Vector2(Numero(partes[2]), Numero(partes[3])) } };
				break;
			case "roll":
				if(!Rodar(partes.Skip(1).ToArray()))
				{
					return;
				}
				break;
			case "wait":
				// Seconds become frames of Motor.paso: "wait 1" runs 50 frames, and zero or a
				// negative time runs none.
				fotogramas = (int)Math.Round(Numero(partes[1]) / Motor.paso);
				break;
			default:
				throw new ArgumentException(linea);
		}
		// Every other command runs one frame, in which the scripts see the input set above;
		// Fotograma clears that input afterwards.
		for(int i = 0; i < fotogramas; i++)
		{
			Motor.Fotograma();
		}
	}

	public static void Mostrar()
	{
		Console.WriteLine("-- " + Motor.escenas[Application.loadedLevel].nombre + " --");
		Motor.dibujado.ForEach(dibujo => Console.WriteLine("   " + dibujo));
	}

	// The physics of a thrown ball: past mid-lane, into the first pin named, the named pins off their spots, past the pins.
	private static bool Rodar(string[] pines)
	{
		GameObject bola = GameObject.Find("Bola");
		if(!bola || bola.GetComponent<Rigidbody>().fuerza.magnitude == 0)
		{
			Console.WriteLine("the ball has not been thrown");
			return false;
		}
		// Every script on the ball gets, in order, the mid-lane trigger, the first pin hit and the
		// end trigger, all before the frame that follows.
		bola.SendMessage("OnTriggerEnter", GameObject.Find("ColisionCambioCamara").GetComponent<Collider>());
		// "roll 1 7" looks up bolo1 and bolo7. A name with no object in the scene, such as a
		// destroyed pin, is dropped, and with none left no collision is sent.
		GameObject[] derribados = pines.Select(pin => GameObject.Find("bolo" + pin)).Where(bolo => bolo).ToArray();
		if(derribados.Length > 0)
		{
			bola.SendMessage("OnCollisionEnter", new Collision(derribados[0]));
		}
		foreach(GameObject bolo in derribados)
		{
			bolo.transform.position = bolo.transform.position + new Vector3(0, 0, -1);
		}
		bola.SendMessage("OnTriggerEnter", GameObject.Find("ColisionFinal").GetComponent<Collider>());
		return true;
	}

	private static float Numero(string texto)
	{
		// The invariant culture makes "0.5" parse the same under any system locale.
		return float.Parse(texto, CultureInfo.InvariantCulture);
	}

	private static void EscenaNick()
	{
		Agregar<MenuNick>(new GameObject("MenuNick"));
	}

	private static void EscenaMenu()
	{
		Agregar<AudioSource>(Agregar<MenuPrincipal>(new GameObject("MenuPrincipal")).gameObject);
	}

	private static void EscenaJuego()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		// Prefabricado takes the ball out of the scene list, so Find and the frame loop skip it;
		// the components added below still go onto it.
		GameObject bola = Motor.Prefabricado(new GameObject("Bola"));
		Agregar<ControladorTouch>(bola);
		bola.AddComponent<ControladorRebotes>();
		bola.AddComponent<Rigidbody>();
		bola.AddComponent<Collider>();
		bola.AddComponent<Renderer>();
		bola.AddComponent<AudioSource>();
		ArbitroControl arbitro = Agregar<ArbitroControl>(new GameObject("ArbitroControl"));
		arbitro.gameObject.AddComponent<AudioSource>();
		arbitro.objetoBola = bola;
		// Four rows of one to four pins, with i counting 0 to 9 for bolo1 to bolo10, so both
		// arrays need room for ten. Row 2 gives x of 0.3, 0 and -0.3, and each row sits 0.26
		// further along negative z.
		for(int fila = 0, i = 0; fila < 4; fila++)
		{
			for(int k = 0; k <= fila; k++, i++)
			{
				Vector3 sitio = new Vector3((fila / 2f - k) * 0.3f, -6.2f, -125 - fila * 0.26f);
				arbitro.bolos[i] = new GameObject("bolo" + (i + 1));
				arbitro.bolos[i].transform.position = sitio;
				arbitro.boloPrefabriado[i] = Motor.Prefabricado(new GameObject("bolo" + (i + 1)));
				arbitro.boloPrefabriado[i].transform.position = sitio;
			}
		}
		Agregar<InterfazPantalla>(new GameObject("InterfazPantalla"));
		Agregar<Collider>(new GameObject("ColisionCambioCamara")).transform.position = new Vector3(0, -6, -70);
		// This sits past the last row of pins, which is at z -125.78.
		Agregar<Collider>(new GameObject("ColisionFinal")).transform.position = new Vector3(0, -6, -128);
	}

	// A component as the inspector gives it: blank art named after its fields, "" for a public string.
	private static T Agregar<T>(GameObject objeto) where T : Component, new()
	{
		// Only public instance fields are filled. Art takes the field's name, which
		// GUI.DrawTexture and image buttons print, and a string that already has a value keeps it.
		T componente = objeto.AddComponent<T>();
		foreach(FieldInfo campo in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if(campo.FieldType == typeof(Texture2D))
			{
				campo.SetValue(componente, new Texture2D { name = campo.Name });
			}
			else if(campo.FieldType == typeof(Material))
			{
				campo.SetValue(componente, new Material { name = campo.Name });
			}
			else if(campo.FieldType == typeof(GUIStyle))
			{
				campo.SetValue(componente, new GUIStyle());
			}
			else if(campo.FieldType == typeof(string) && campo.GetValue(componente) == null)
			{
				campo.SetValue(componente, "");
			}
		}
		return componente;
	}
}
