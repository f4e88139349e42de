using UnityEngine;

/// <summary>
/// Destroys its object after destroyTime, either at Start or when ManualDestroy is called.
/// </summary>
public class DestroyThis : MonoBehaviour
{

    public float destroyTime;
    public bool destroyManual;

    // Start is called before the first frame update
    void Start()
    {
        if (!destroyManual)
            Destroy(this.gameObject, destroyTime);
    }

    public void ManualDestroy()
    {
        Destroy(this.gameObject, destroyTime);
    }

}
