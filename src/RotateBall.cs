/*
 * Spins the object about the Y axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class RotateBall : MonoBehaviour {

	Vector3 rotationEuler;
	public int rotationSpeed;

	void Update () 
	{
		rotationEuler += Vector3.up * rotationSpeed * Time.deltaTime; 
		transform.rotation = Quaternion.Euler(rotationEuler);
	}
}
