/*
 * In Awake, places frequency copies of the items sequence along a BezierSpline as children of this
 * object, optionally facing the spline direction.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;
	public int frequency;
	public bool lookForward;
	public Transform[] items;
	
	private void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// Open splines use N-1 gaps so the last copy lands at t = 1, and loops use N so it does
		// not meet the start. With frequency 2 and 3 items, six copies are placed, stepping 0.2
		// open or about 0.167 looped.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int placed = 0;
		for (int p = 0; p < frequency; p++) {
			for (int i = 0; i < items.Length; i++) {
				Transform item = Instantiate(items[i]);
				Vector3 position = spline.GetPoint(placed * stepSize);
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(placed * stepSize));
				}
				item.transform.parent = transform;
				placed += 1;
			}
		}
	}
}
