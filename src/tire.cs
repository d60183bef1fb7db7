using UnityEngine;

public class tire : MonoBehaviour {

	//Según el rebote, el angulo cambia
	//dependiendo de la cantidad de rebotes que realice la rueda, es decir, un powerUp mas poderoso otorga mas rebotes

    //rebotes=cuantos rebotes realiza la rueda y angulo=que angulo gira cada vez que se rebote

	public int rebotesMax;
	int rebotes;
	public GameObject neumatico;
	float anguloRebote;
	ContactPoint punto;
	Vector3 pointNormal;
	float angle;

	Ray downRay;
	RaycastHit Hit;

	// Use this for initialization
	void Start () 
	{
		// A single forward impulse of 35 at spawn; after that the tyre moves only by physics and
		// bounces.
		neumatico.rigidbody.AddRelativeForce(Vector3.forward*35, ForceMode.Impulse);
	}

    void FixedUpdate()
    {
        downRay = new Ray(transform.position, -Vector3.up);


        if (Physics.Raycast(downRay, out Hit))
        {

            // Keeps the tyre between 2 and 3 units above the ground below it by pushing down or up
            // with a force of 50.
            if (Hit.distance > 3.0f)
            {
                neumatico.rigidbody.AddRelativeForce(-Vector3.up * 50.0f);
            }

            if (Hit.distance < 2.0f)
            {
                neumatico.rigidbody.AddRelativeForce(Vector3.up * 50.0f);

            }
        }

        Debug.DrawRay(transform.position, -Vector3.up);
    }
	void OnCollisionEnter(Collision other)
	{
		// Hitting limits removes the tyre; the checks below still run on the same contact.
		if (other.transform.tag == "Limites")
		{
			Destroy(neumatico);
		}

        // A hit on an opponent car ends the tyre; any other surface counts as a bounce.
        if (other.gameObject.layer == 31)
        {
            other.gameObject.SendMessage("tireHit");

            Destroy(neumatico);
        }
        else
        {
            punto = other.contacts[0];
            pointNormal = other.contacts[0].normal;

            // Reflects the local forward axis, not the current velocity, about the contact normal.
            Vector3 dir = Vector3.Reflect(Vector3.forward, pointNormal);

            if (transform.rigidbody.velocity.magnitude < 25)
            {
                // Only tops speed back up toward 25; for example, at speed 10 the impulse is 15
                // along the reflected direction.
                float diference = 25 - transform.rigidbody.velocity.magnitude;
                Debug.Log(diference);
                neumatico.rigidbody.AddRelativeForce(dir * diference, ForceMode.Impulse);
            }


            rebotes++;

            // Destroyed on bounce number rebotesMax + 1.
            if (rebotes > rebotesMax)
            {
                Destroy(neumatico);
            }
        }
	}

	public void tamanyo_Nivel (float tamanyo)
	{
		// Adds to the current scale, so repeated calls add up; tamanyo 0.5 adds 0.5 on each axis.
		gameObject.transform.localScale += new Vector3(1f*tamanyo, 1f*tamanyo,1f*tamanyo);
	}

	public void rebotes_Nivel (int bounces)
	{
		rebotesMax = bounces;
		}

	void OnCollisionStay(Collision other)

	{

	}

	void OnCollisionEit(Collision other)
	{

	}
}
