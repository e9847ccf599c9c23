using UnityEngine;

/// <summary>
/// Sets the cull distance for layer 11 to 200; 0 on the other layers means the camera's far plane
/// is used.
/// </summary>
public class Props : MonoBehaviour
{
	void Start()
	{
		float[] dist = new float[32];
		dist[11] = 200f;
		
		GetComponent<Camera>().layerCullDistances = dist;
	}
	
	void Update()
	{
		
	}
}
