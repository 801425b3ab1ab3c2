using UnityEngine;

public class BezierSpline : MonoBehaviour {

	/// <summary>
	/// Local-space control points: three a curve plus one, each curve starting where the last ends.
	/// </summary>
	public Vector3[] points;

	[SerializeField]
	private bool loop;

	/// <summary>
	/// A looping spline ends where it starts.
	/// </summary>
	public bool Loop {
		get {
			return loop;
		}
		set {
			loop = value;
			if (value) {
				points [points.Length - 1] = points [0];
			}
		}
	}

	/// <summary>
	/// t from 0 to 1 runs over all the curves; i is the first point of the curve that t falls in.
	/// </summary>
	private int Curve (ref float t) {
		if (t >= 1f) {
			t = 1f;
			return points.Length - 4;
		}
		t = Mathf.Clamp01 (t) * ((points.Length - 1) / 3);
		int i = (int)t;
		t -= i;
		return i * 3;
	}

	public Vector3 GetPoint (float t) {
		int i = Curve (ref t);
		return transform.TransformPoint (Bezier.GetPoint (points [i], points [i + 1], points [i + 2], points [i + 3], t));
	}

	public Vector3 GetVelocity (float t) {
		int i = Curve (ref t);
		return transform.TransformPoint (Bezier.GetFirstDerivative (points [i], points [i + 1], points [i + 2], points [i + 3], t)) - transform.position;
	}

	public Vector3 GetDirection (float t) {
		return GetVelocity (t).normalized;
	}
}
