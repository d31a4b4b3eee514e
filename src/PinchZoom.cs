/*
 * Scales the space canvas with a two-finger pinch or with editor buttons, always clamped between
 * 0.4 and 1. The ScrollRect is switched off while two fingers are down so a pinch does not also
 * pan. A coroutine turns it back on every 0.3 seconds, so panning returns soon after the pinch
 * ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PinchZoom : MonoBehaviour {

	public float perspectiveSpeed;
	public float orthoZoomSpeed;
	public Transform spaceCanvas;
	public Transform spaceBG;
	public ScrollRect spaceScrollRect;
	public Vector3 touchPos;
	public Vector3 offset;
	public Vector3 newCanvasLocation;
	public bool singleTouchBool;

	public WaitForSeconds ScrollRectRefresh = new WaitForSeconds (0.3f);

	private void Start () {
		StartCoroutine ("EnableScrollRect");
	}


	/// <summary>
	/// Runs for as long as the component does, and reenables the ScrollRect only when a pinch has
	/// disabled it.
	/// </summary>
	public IEnumerator EnableScrollRect () {
		while (true) {
			if (spaceScrollRect.enabled == false) {
				spaceScrollRect.enabled = true;
			}
			yield return ScrollRectRefresh;
		}
	}


	public void EditorZoomOut () {
		// Each button press changes the scale by 0.2, so it takes three presses to go from 1 to
		// 0.4.
		spaceCanvas.localScale -= new Vector3 (0.2f, 0.2f);

		// Only the x scale is checked; the clamp then sets both x and y.
		if (spaceCanvas.localScale.x < 0.4) {
			spaceCanvas.localScale = new Vector3 (0.4f, 0.4f);
		}

		if (spaceCanvas.localScale.x > 1) {
			spaceCanvas.localScale = new Vector3 (1f, 1f);
		}
	}
		
	public void EditorZoomIn () {
		spaceCanvas.localScale += new Vector3 (0.2f, 0.2f);
		if (spaceCanvas.localScale.x < 0.4) {
			spaceCanvas.localScale = new Vector3 (0.4f, 0.4f);
		}

		if (spaceCanvas.localScale.x > 1) {
			spaceCanvas.localScale = new Vector3 (1f, 1f);
		}
	}

	private void Update () {
		if (Input.touchCount == 2) {
			spaceScrollRect.enabled = false;
			// Store both touches.
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPreviousPosition = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePreviousPosition = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPreviousPosition - touchOnePreviousPosition).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			spaceCanvas.localScale -= new Vector3 (deltaMagnitudeDiff * orthoZoomSpeed, deltaMagnitudeDiff * orthoZoomSpeed);

			if (spaceCanvas.localScale.x < 0.4) {
				spaceCanvas.localScale = new Vector3 (0.4f, 0.4f);
			}

			if (spaceCanvas.localScale.x > 1) {
				spaceCanvas.localScale = new Vector3 (1f, 1f);
			}
		}
	}
}
