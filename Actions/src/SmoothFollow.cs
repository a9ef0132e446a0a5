/*
 * Each frame, eases this object toward the target, keeping x at least myMinX and z fixed at
 * targetZ.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour 
{
	public Transform target;			
	public float smoothTime = 0.3f;		
	
	private Transform thisTransform;	
	
	public float targetZ  = 0;
	public float myMinX = 0;

	void Start()
	{
		thisTransform = transform;
	}
	
	void Update() 
	{	
		Vector3 targetPosition = new Vector3(Mathf.Max(target.position.x,myMinX), target.position.y, targetZ); 

		// At 0.3, this closes 30% of the remaining gap each frame, so the pace depends on frame
		// rate.
		thisTransform.position = Vector3.Lerp(transform.position, targetPosition, smoothTime);

	}
}
