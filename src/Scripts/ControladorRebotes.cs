/*
 * Handles the thrown ball's end of run. The first contact with a pin named bolo1 to bolo10 plays a
 * sound once. Reaching the ColisionFinal trigger starts a timer and destroys the ball 4 seconds
 * later, and another trigger moves the main camera to a fixed view.
 */
using UnityEngine;

public class ControladorRebotes : MonoBehaviour {

	private ControladorTouch controladorTouch;
	
	private GameObject objetoArbitroControl;
	
	private ArbitroControl arbitroControl;

	private bool controlBolos = false;
	
	private float contarBolos;
	
	public bool sonidoGenerado;
	
	// Use this for initialization
	void Start () 
	{
		objetoArbitroControl = GameObject.Find("ArbitroControl");
		arbitroControl = objetoArbitroControl.GetComponent<ArbitroControl>();
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// The timer only runs after the trigger sets it to 0.1, so it passes 3 after about 2.9
		// seconds, before the 4-second destroy; controlBolos limits the count to one per ball.
		if(contarBolos > 0)
		{
			contarBolos += 1 * Time.deltaTime;
		}
		
		if(contarBolos > 3 && !controlBolos)
		{
			arbitroControl.ContarBolos();
			
			controlBolos = true;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(!sonidoGenerado)
		{
			if(collision.gameObject.name == "bolo1" || collision.gameObject.name == "bolo2" || collision.gameObject.name == "bolo3" || 
				collision.gameObject.name == "bolo4" || collision.gameObject.name == "bolo5" || collision.gameObject.name == "bolo6" ||
				collision.gameObject.name == "bolo7" || collision.gameObject.name == "bolo8" || collision.gameObject.name == "bolo9" || collision.gameObject.name == "bolo10")
			 {
				sonidoGenerado = true;
				Debug.Log("Sonido Generado");
				GetComponent<AudioSource>().Play();
			}
		}
	}
	
	void OnCollisionStay(Collision collisionInfo)
	{	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "ColisionFinal")
		{
			contarBolos = 0.1f;		
			Destroy(gameObject, 4);
		}
		
		if(other.name == "ColisionCambioCamara")
		{
			Camera.main.transform.position = new Vector3(-0.08007932f,-1.428069f,-118.1798f);
			Camera.main.transform.rotation = Quaternion.Euler(0,180,0);
		}
	}
}
