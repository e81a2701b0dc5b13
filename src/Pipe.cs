using UnityEngine;

public class Pipe : MonoBehaviour {

	public float minCurveRadius, maxCurveRadius;
	public float minCurveAngle, maxCurveAngle;

	public float CurveRadius { get; private set; }

	// Degrees of curve.
	public float CurveAngle { get; private set; }

	// Degrees around the previous pipe, within 0..360.
	public float RelativeRotation { get; private set; }

	// Draws a new shape within the ranges. The meshes are the renderer's and are not built here.
	public void Generate () {
		CurveRadius = Random.Range (minCurveRadius, maxCurveRadius);
		CurveAngle = Random.Range (minCurveAngle, maxCurveAngle);
		RelativeRotation = Random.Range (0f, 360f);
	}
}
