/*
 * Measures touch drags each frame and exposes them through the static instance: dt is a held
 * finger's pixel offset from where it touched down, dt2 that offset relative to screen size, and
 * directionStart is set to 0 when a touch begins or ends. It also estimates the screen diagonal in
 * inches once at start. dt and dt2 are zeroed at the start of every Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchControl : MonoBehaviour {

	public static TouchControl instance;

	public float screenInch;
	public Vector2 dt;
	public Vector2 dt2;
	public int directionStart;

	/// <summary>
	/// Touch-down positions keyed by fingerId, so each finger's offset is measured from its own
	/// starting point.
	/// </summary>
	Dictionary<int, Vector2> spos = new Dictionary<int, Vector2>();

	//start
	void Start () 
	{
		instance = this;
		screenInch = ( float ) getScreenInch();
	}

	//update
	void Update () 
	{
		// Sıfırlıyoruz...
		dt = dt2 = Vector2.zero;

		// eğer en az bir tane dokunmatik varsa...
		if( Input.touchCount > 0 )
		{
			// dokunuşları kontrol ediyoruz...
			for( int i = 0 ; i < Input.touchCount; ++i )
			{
				Touch oc = Input.GetTouch(i);
				int fid = oc.fingerId;

				if( oc.phase == TouchPhase.Began )
				{
					spos[fid] = oc.position;

					if(spos[fid].x < Screen.width) { directionStart = 0; }
				}
				else if( oc.phase == TouchPhase.Moved || oc.phase == TouchPhase.Stationary )
				{
					// dokunma bulunamadı...
					if( !spos.ContainsKey(fid) ) {return;}

					if(spos[fid].x < Screen.width) { 
						// A later touch in the loop overwrites dt from an earlier one. dt2 maps a
						// quarter of the screen to 1; a 270 px drag on a 1080 px wide screen gives
						// dt2.x = 1.
						dt = (oc.position - spos[fid]);
						dt2.x = (dt.x * 4)/Screen.width;
						dt2.y = (dt.y * 4)/Screen.height;
					}
						
				}
				else if( Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					// dokunma bulunamadı...
					if( !spos.ContainsKey(fid) ) {return;}

					if(spos[fid].x < Screen.width) { directionStart = 0; }
				}
			}
		}
	}

	//on disable
	void OnDisable()
	{
		// Drops every recorded start so a re-enabled component tracks no fingers until they touch
		// down again.
		spos = new Dictionary<int,Vector2>();
		dt = dt2 = Vector2.zero;
	}

	//get dpi
	float getDpi()
	{
		// In the editor a fixed 428 dpi is used; elsewhere any reading outside 25..1000 becomes
		// 150.
		if( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor )
			return 428;

		float dpi = Screen.dpi;
		if( dpi < 25 || dpi > 1000) dpi = 150;
		return dpi;
	}

	//get screen inch
	double getScreenInch()
	{
		// Diagonal in pixels divided by dpi: 1080x1920 gives about 2203 px, or about 5 inches at
		// 440 dpi.
		float x = Screen.width * Screen.width;
		float y = Screen.height * Screen.height;
		double inches = x + y;
		inches = System.Math.Sqrt(inches);
		return inches / getDpi();
	}
}
