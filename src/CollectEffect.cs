/*
 * Moves a spawned pickup effect toward the score icon's x and y at z 0, covering 3 × deltaTime of
 * the remaining offset each frame, and destroys it once it is within 0.1.
 */
using UnityEngine;

public class CollectEffect : MonoBehaviour
{

    private Gui guiManager;
    private Vector3 targetVector;
    private float effectDistance;
    private bool distanceState = true;

    void Start()
    {
        guiManager = GameObject.FindObjectOfType<GameManager>().GetComponent<Gui>();
        // The target is read once at Start, so later moves of the icon are not followed.
        targetVector = new Vector3(guiManager.scoreIconPos.position.x, guiManager.scoreIconPos.position.y, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (distanceState)
        {
            effectDistance = Vector3.Distance(transform.position, targetVector);

            if (effectDistance < 0.1f)
            {
                distanceState = false;
                Destroy(this.gameObject);

            }
            else
            {
                Vector3 newDir = targetVector - transform.position;
                transform.Translate(newDir * 3 * Time.deltaTime, Space.World);
            }
        }
    }
}
