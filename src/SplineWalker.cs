/*
 * Moves this object along a BezierSpline once per duration seconds, then stops, wraps around or
 * bounces back, depending on mode.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {
	
	public BezierSpline spline;
	
	public float duration;
	
	public bool lookForward;
	
	public SplineWalkerMode mode;
	
	private float progress;
	private bool goingForward = true;
	
	void Update () {
		if (goingForward) {
			progress += Time.deltaTime / duration;
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				}
				else if (mode == SplineWalkerMode.Loop) {
					progress -= 1f;
				}
				else {
					// Reflects the overshoot: 1.05 becomes 0.95 and the walk reverses; the
					// backward branch reflects at 0 the same way.
					progress = 2f - progress;
					goingForward = false;
				}
			}
		}
		else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				progress = -progress;
				goingForward = true;
			}
		}

		Vector3 position = spline.GetPoint(progress);
		transform.localPosition = position;
		if (lookForward) {
			transform.LookAt(position + spline.GetDirection(progress));
		}
	}
}
