/*
 * Finds the player's car and its carComponent at start, then feeds the brake and steering flags
 * set from outside into the static CarMain virtual inputs every frame. Each frame it also copies
 * the power-up index and picked/active state back from the car component. The power-up call and
 * the camera change both go through that component.
 */
using UnityEngine;

public class carManager : MonoBehaviour {

	IRDSLevelLoadVariables loadedStettings;
	carComponent carComp;
	UI_button interfaz;
    public bool powerUpCogido;
	public bool powerUpActivado;
	public int numeroPowerUp;
	public bool frena;
	public bool derecha;
	public bool izquierda;
	public GameObject playerCar;
	
	void Start () 
	{
		Inicializar_Car();
	}

	void Update () 
	{
		// Copied before activarPowerUp can run, so the index it passes matches the car's state.
		numeroPowerUp = carComp.powUpindex;

		powerUpCogido = carComp.powUp;
		powerUpActivado = carComp.PowerUp_Activado;
		
		//FRENAR
		if (frena)
		{
			CarMain.virtual_up = 1.0f;
		}
		else
		{
			CarMain.virtual_up = 0.0f;	
		}
		
		//volantear a la derecha
		if (derecha){
			
			// While derecha is held, virtual_left rises 0.05 per frame up to 1, so it reaches full
			// lock after 20 frames.
			CarMain.virtual_left += 0.05f;
			if (CarMain.virtual_left > 1){
				CarMain.virtual_left = 1;
			}
			
			
		}else{
			// When released, the value eases back toward 0; at deltaTime 0.02 the factor is 0.2,
			// so 1 becomes 0.8 on the next frame.
			CarMain.virtual_left = Mathf.Lerp(CarMain.virtual_left,0,10*Time.deltaTime);
		}
		
		
		//volantear a la izquierda
		if (izquierda){
			CarMain.virtual_right -= 0.05f;
            if (CarMain.virtual_right < -1){
                CarMain.virtual_right = -1;
            }
			
			
		}else{
			CarMain.virtual_right = Mathf.Lerp(CarMain.virtual_right,0,10*Time.deltaTime);
		}
	
	}

    public void cambiarCamara(int index)
    {
		// The car is looked up again first, so the call reaches the car that exists at that
		// moment.
		Inicializar_Car();
        carComp.changeCam(index);
    }

	void Inicializar_Car()
	{
		loadedStettings = GameObject.FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
		
		playerCar = GameObject.Find(loadedStettings.selectedCar + "(Clone)");

		carComp = playerCar.GetComponent<carComponent>();
		
		playerCar.tag = "Player";
	}
	
	
	public void activarPowerUp()
	{
		carComp.ActivatePowUp(numeroPowerUp);
	}
	
}
