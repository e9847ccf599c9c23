/*
 * Declares the gaze pointer callbacks, a settings event enum with its handler delegate, and a
 * three-valued boolean enum.
 */
using UnityEngine;

public delegate void SettingsEventHandler(SETTING_EVENT e);
public interface ICardboardPointer {
	void OnGazeEnabled();

	void OnGazeDisabled();

	void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);

	void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);

	void OnGazeExit(Camera camera, GameObject targetObject);

	void OnGazeTriggerStart(Camera camera);

	void OnGazeTriggerEnd(Camera camera);
}
public enum SETTING_EVENT{
	QUALITY_HIGH , QUALITY_LOW, GFX_HIGHQ_ON, GFX_HIGHQ_OFF
}

public enum BOOL3
{
	/// <summary>
	/// DEFAULT and UNSET both equal 0, so they are the same value and cannot be told apart.
	/// </summary>
	YES = +1,
	DEFAULT = 0,
	UNSET = 0,
	NO = -1
}
