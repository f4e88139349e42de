/*
 * Spins the object about the Z axis at rotationSpeed degrees per second; rotationForward picks the
 * direction.
 */
using UnityEngine;

public class RotateThis : MonoBehaviour {

	Vector3 rotationEuler;
	public bool rotationForward;
	public int rotationSpeed;

	void Update () {
		if(rotationForward) { rotationEuler += Vector3.forward * rotationSpeed * Time.deltaTime; }
		else { rotationEuler += Vector3.back * rotationSpeed * Time.deltaTime; }

		transform.rotation = Quaternion.Euler(rotationEuler);
	}
}
