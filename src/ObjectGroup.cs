/*
 * Empty component: its Start method has no body, so it adds no behaviour.
 */
using UnityEngine;

public class ObjectGroup : MonoBehaviour
{

	void Start ()
	{
	
	}
}
