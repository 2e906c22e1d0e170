using UnityEngine;

public class MUIBezierValue : MonoBehaviour
{
    // Control points of the curve, set by the scene.
    public Vector3[] points;

    /// <summary>
    /// The point of the Bezier curve at percent: 0 is its start, 1 its end, and a percent past either
    /// end carries on along the curve.
    /// </summary>
    public Vector3 GetBezierValue(float percent)
    {
        Vector3[] p = (Vector3[])points.Clone();
        for (int n = p.Length - 1; n > 0; n--)
        {
            for (int i = 0; i < n; i++)
            {
                p[i] = p[i] + (p[i + 1] - p[i]) * percent;
            }
        }
        return p[0];
    }
}
