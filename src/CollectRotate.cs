using UnityEngine;

/// <summary>
/// Same as Collect, but it spins the other way.
/// </summary>
public class CollectRotate : MonoBehaviour
{
    Vector3 rotationEuler;
    public int rotationSpeed;

    // Update is called once per frame
    void Update()
    {
        rotationEuler += Vector3.down * rotationSpeed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(rotationEuler);
    }
}
