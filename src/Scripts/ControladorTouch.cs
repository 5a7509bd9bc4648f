/*
 * Lets the player grab, slide and throw the ball by touch. Start picks the ball material from
 * PlayerPrefs, saves the starting height and depth, places the camera and puts the body to sleep.
 * In Update, touching the ball or the bottom strip of the screen holds it and slides it sideways,
 * and an upward swipe released high on the screen applies a single push down the lane through
 * AplicarFuerzaLogica. Two static fields record which ball is held, shared by every instance.
 */
using UnityEngine;

public class ControladorTouch : MonoBehaviour {

	private float posTouchX;
	
	private float posTouchY;
	
	private float posTouchYIni;
	
	/// <summary>
	/// Touch state: 0 idle, 1 holding, 2 released.
	/// </summary>
	public int touchActivo = 0;
	
	private int touchSinIniciar = 0;
	
	private int touchIniciado = 1;
	
	private int touchFinalizado = 2;
	
	public bool fuerzaAplicada = false;
	
	/// <summary>
	/// Shared by every ball: whether one is held, and its name, which is empty when none is held.
	/// </summary>
	public static bool balonCogido = false;
	
	private float savePosTouchX = 0;
	
	private float savePosTouchY = 0;
	
	private bool lanzamientoIniciado = false;
	
	private bool velocidadDerecha = false;
	
	private bool velocidadIzquierda = false;
	
	private bool velocidadArriba;
	
	private bool velocidadAbajo;
	
	private float fuerzaEnX;
	
	private float fuerzaEnY = 0;
	
	private float fuerzaEnZ;
	
	private float renovarFuerzas;
	
	private float fuerVelX;
	
	private float posIniY;
	
	private float posIniZ;

	public Material materialBola1;
	public Material materialBola2;
	public Material materialBola3;
	public Material materialBola4;

	public static string balonCogidoActual = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		// Stored choices 0 to 3 select a material; any other value keeps the renderer's own.
		if(PlayerPrefs.GetInt("numeroBola") == 0)
		{
			renderer.material = materialBola1;
		}
		else if(PlayerPrefs.GetInt("numeroBola") == 1)
		{
			renderer.material = materialBola2;
		}
		else if(PlayerPrefs.GetInt("numeroBola") == 2)
		{
			renderer.material = materialBola3;
		}
		else if(PlayerPrefs.GetInt("numeroBola") == 3)
		{
			renderer.material = materialBola4;
		}

		posIniY = transform.position.y;
		
		posIniZ = transform.position.z;
		
		Camera.main.transform.position = new Vector3(-0.08007932f,-0.6989123f,-1.64724f);
		Camera.main.transform.rotation = Quaternion.Euler(7.946771f,180,0);
		
		rigidbody.Sleep();
	}
	
	void Update () {
		foreach(Touch touch in Input.touches)
		{
			posTouchX = touch.position.x;
			posTouchY = touch.position.y;
			
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			
			// && binds tighter than ||, so a ball takes input when it is at most 4.8 along z and
			// no ball is held, or when it is the held one.
			if(transform.position.z <= 4.8f && !balonCogido && balonCogidoActual == string.Empty || balonCogidoActual == this.gameObject.name && balonCogido)
			{
				if(touch.phase == TouchPhase.Began)
				{
					RaycastHit rayCastPrueba;
					
					if (collider.Raycast (ray, out rayCastPrueba, 10.0f) && rayCastPrueba.transform.name == gameObject.name) 
					{
						rayCastPrueba.transform.SendMessage("TouchActivo");
					}
					
					posTouchYIni = touch.position.y;
				}
				
				if(touch.phase == TouchPhase.Moved)
				{
					RaycastHit rayCastPrueba;
					
					if (collider.Raycast (ray, out rayCastPrueba, 1000) && rayCastPrueba.transform.name == gameObject.name) 
					{
						rayCastPrueba.transform.SendMessage("TouchActivo");
					}
					
					// Touch y grows upward from the screen bottom, so this is the lowest 1/4.5
					// (about 22%) of the screen, where dragging holds the ball even without
					// hitting it.
					if(posTouchY < Screen.height / 4.5)
					{
						TouchActivo();
					}
				}
				
				if(touch.phase == TouchPhase.Ended)
				{
					if(balonCogidoActual == this.gameObject.name && balonCogido && posTouchY > Screen.height / 3)
					{	
						if(posTouchYIni < touch.position.y - Screen.height / 10.0f)
						{
							TouchDesactivado();
						}
					}
				}
			}
			
			// A throw needs the release above the bottom third of the screen and more than a tenth
			// of the height above where the touch began; with height 1000, a start at 200 and end
			// at 400 passes since 200 < 300.
			if(touch.phase == TouchPhase.Ended)
			{
				if(transform.position.z < 3.7f && posTouchY > Screen.height / 3)
				{
					if(posTouchYIni < touch.position.y - Screen.height / 10.0f)
					{
						rigidbody.WakeUp();
						rigidbody.useGravity = true;
						TouchDesactivado();
					}
				}
			}
		}
		
		// While the ball is held, each frame records the swipe and keeps physics asleep so the
		// ball stays where the finger put it.
		if(touchActivo == touchIniciado)
		{
			if(!fuerzaAplicada)
			{
				if(!balonCogido)
				{
					balonCogido = true;
				}
				
				if(balonCogidoActual == string.Empty)
				{
					balonCogidoActual = (this.gameObject.name);
				}
				
				CalcularLogica();
				rigidbody.Sleep();
			}
		}
		else if(touchActivo == touchFinalizado)
		{
			if(!fuerzaAplicada)
			{
				balonCogidoActual = string.Empty;
				
				balonCogido = false;
				AplicarFuerzaLogica();
			}
		}
	}
	
	private void TouchActivo()
	{
		fuerzaAplicada = false;
		
		Vector3 objetoLocal = Camera.main.transform.InverseTransformPoint(0,0,0);		
		// Maps screen x to world x, from 4 at the left edge to -4 at the right; on an 800-wide
		// screen a touch at 200 gives 4 - 0.25 * 8 = 2.
		float objetoIzq = 4f - (posTouchX * 100f / Screen.width) / 100f * 8f;
		
		if(posTouchY < Screen.height / 4.5)
		{
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(objetoIzq, objetoLocal.y, objetoLocal.z+3.6f));
		}
		
		// Only x follows the finger; height and depth return to the values saved in Start.
		transform.position = new Vector3(objetoIzq, posIniY, posIniZ);
		
		// A released ball is not put back into the holding state.
		if(touchActivo != touchFinalizado)
		{	
			touchActivo = touchIniciado;
		}
		
		rigidbody.Sleep();
	}
	
	private void TouchDesactivado()
	{
		touchActivo = touchFinalizado;
	}
	
	public void ReiniciarBalon()
	{
		touchActivo = touchSinIniciar;
		
		fuerzaAplicada = false;
		
		lanzamientoIniciado = false;
		
		velocidadDerecha = false;
		
		velocidadIzquierda = false;
		
		velocidadArriba = false;
		
		velocidadAbajo = false;
	}
	
	/// <summary>
	/// The saved touch is overwritten every held frame, so fuerVelX is a one-frame x movement,
	/// resampled once about 0.03 seconds have accumulated.
	/// </summary>
	private void CalcularLogica()
	{
		if(!lanzamientoIniciado)
		{
			savePosTouchX = posTouchX;
			savePosTouchY = posTouchY;
			
			lanzamientoIniciado = true;
			
			renovarFuerzas = 0;
			
			fuerVelX = 0;
		}
		
		if(lanzamientoIniciado == true)
		{
			if(renovarFuerzas >= 0.03f)
			{
				fuerVelX = posTouchX - savePosTouchX;
				
				renovarFuerzas = 0;
			}
			
			if(posTouchY > savePosTouchY)
			{
				velocidadArriba = true;
				velocidadAbajo = false;
			}
			
			else if(posTouchY < savePosTouchY)
			{
				velocidadArriba = false;
				velocidadAbajo = true;
			}
			
			else if(posTouchY == savePosTouchY)
			{
				velocidadArriba = false;
				velocidadAbajo = false;
			}
			
			savePosTouchX = posTouchX;
			
			savePosTouchY = posTouchY;
			
			renovarFuerzas += (1 * Time.deltaTime);
		}
	}
	
	private void AplicarFuerzaLogica()
	{
		if(!fuerzaAplicada)
		{
			rigidbody.WakeUp();
			
			fuerzaEnX = 0;
			fuerzaEnY = 0;
			fuerzaEnZ = 0;
			
			if(velocidadArriba == true)
			{
				fuerzaEnY += 50;
			}
			if(velocidadAbajo == true)
			{
				fuerzaEnY -= 200;
			}
			// A last touch in the lower half adds 50 to the push. The force is -55 times fuerVelX
			// sideways and -(200000 + fuerzaEnZ) along z, so fuerVelX 10 gives -550 and -200050.
			if(savePosTouchY < Screen.height / 2)
			{
				fuerzaEnZ += 50;
			}

	        
			//	Damos fuerza a la bola usando como fuerza el resultado de estos calculos	
			rigidbody.AddForce(-(0 + (fuerVelX) * 55),0,-(200000 + fuerzaEnZ));
			
			// ReiniciarBalon returns the state to idle and clears fuerzaAplicada, which is then
			// set to true to mark this throw as applied.
			ReiniciarBalon();
			
			fuerzaAplicada = true;
			
			balonCogidoActual = string.Empty;
			
			balonCogido = false;
		}
	}
}
