using UnityEngine;

public class LoadingRotate : MonoBehaviour {

	public RectTransform loadingIcon;

	public float rotateTime;
	public float nextAngle;

	private float startTime;

	// Use this for initialization
	void Start () {

		startTime = Time.time;
		
	}
	
	// Update is called once per frame
	void Update () {

		// Steps the icon by nextAngle every rotateTime seconds, so 0.1 s and 30° give 300° per
		// second in jumps.
		if (Time.time - startTime >= rotateTime) {

			Vector3 rotAngle = loadingIcon.localEulerAngles;

			rotAngle.z = rotAngle.z + nextAngle;

			loadingIcon.localEulerAngles = rotAngle;

			startTime = Time.time;
			
		}
		
	}

}
