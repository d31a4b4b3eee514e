/*
 * Spins this object around its own Z axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class ObjectSpin : MonoBehaviour {

	public float rotateSpeed;
		
	private void Update () {
		transform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
	}
}
