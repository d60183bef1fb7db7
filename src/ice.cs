using UnityEngine;

/// <summary>
/// Ice projectile: freezes an opponent car it hits and is destroyed on almost any other contact.
/// </summary>
public class ice : MonoBehaviour {
    public GameObject cubito;
    public GameObject cubohielo;
    Ray downRay;
    Ray upRay;
    RaycastHit Hit;

	// Use this for initialization
	void Start () {

	}

    void FixedUpdate()
    {
	
	}

    void OnCollisionEnter(Collision other)
    {

        // Crear bloque de hielo si impacta con coche oponente.

        if (other.gameObject.layer == 31)
        {
			GameObject iceBlock = (GameObject) Instantiate(cubohielo, other.gameObject.transform.position, other.gameObject.transform.rotation);
			// Parenting keeps the ice block on the car as the car moves.
			iceBlock.transform.parent = other.gameObject.transform; // Toma por padre el coche al que impacta, para seguirlo.
            
            // SendMessage needs an "iceHit" receiver on the car object; without one Unity logs an
            // error.
            other.gameObject.SendMessage("iceHit");

            Destroy(cubito);
        }

        if (other.gameObject.tag == "scenario")
        {
            Destroy(cubito);
        }
    }

    void OnCollisionStay(Collision other)
    {
        // Staying in or leaving contact with anything not on layer 31 also removes the projectile.
        if (other.gameObject.layer != 31)
        {
            Destroy(cubito);
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.layer != 31)
        {
            Destroy(cubito);
        }
    }
}
