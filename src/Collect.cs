using UnityEngine;

/// <summary>
/// Spins a crystal about Y at rotationSpeed degrees per second.
/// </summary>
public class Collect : MonoBehaviour
{
    Vector3 rotationEuler;
    public int rotationSpeed;

    // Update is called once per frame
    void Update()
    {
        // The angle is kept in a field and rebuilt each frame, so it does not drift.
        rotationEuler += Vector3.up * rotationSpeed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(rotationEuler);
    }
}
