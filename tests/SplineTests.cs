/*
 * Checks the Bézier spline and single curve against values worked out by hand, including the
 * effect of the object's position and rotation. Near compares vectors within 1e-4 so that float
 * rounding does not fail a check.
 */
using UnityEngine;
using Xunit;

public class SplineTests : GameTest
{
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-4f, $"expected {expected}, got {actual}");

    [Fact]
    public void TwoCurveSplineGivesWorldPointsAndDirections()
    {
        var spline = Make("Spline", typeof(BezierSpline)).GetComponent<BezierSpline>();
        // Two cubic curves share (3, 0): a straight run along x, then one along y. Spline t 0.25
        // is local t 0.5 of the first curve, so (1.5, 0) plus the offset (10, 0) gives (11.5, 0);
        // t 0.75 likewise gives (13, 1.5).
        spline.points = new[] { new Vector3(0, 0), new Vector3(1, 0), new Vector3(2, 0), new Vector3(3, 0),
            new Vector3(3, 1), new Vector3(3, 2), new Vector3(3, 3) };
        spline.transform.position = new Vector3(10, 0);

        Near(new Vector3(11.5f, 0), spline.GetPoint(0.25f));
        Near(new Vector3(13, 1.5f), spline.GetPoint(0.75f));
        Near(new Vector3(13, 3), spline.GetPoint(1));
        // Directions come back as unit vectors: (1, 0) on the x run and (0, 1) on the y run.
        Near(new Vector3(1, 0), spline.GetDirection(0.25f));
        Near(new Vector3(0, 1), spline.GetDirection(0.75f));

        // Rotating 90 degrees about z turns the x direction into y, which shows that directions
        // are given in world space.
        spline.transform.eulerAngles = new Vector3(0, 0, 90);
        Near(new Vector3(0, 1), spline.GetDirection(0.25f));
    }

    [Fact]
    public void CurveGivesWorldPointAndDirection()
    {
        var curve = Make("Curve", typeof(BezierCurve)).GetComponent<BezierCurve>();
        // After Reset the curve's midpoint is (2.5, 0) with direction +x; moving the object to (0,
        // 5) gives (2.5, 5).
        curve.Reset();
        curve.transform.position = new Vector3(0, 5);

        Near(new Vector3(2.5f, 5), curve.GetPoint(0.5f));
        Near(new Vector3(1, 0), curve.GetDirection(0.5f));
    }
}
