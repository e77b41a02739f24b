/*
 * Gives positions along a SplineController path by distance travelled, using chord lengths
 * measured between evenly spaced spline samples. Init must run first, as it fills the per-segment
 * lengths and their total. The lookup methods keep a forward-only cursor (index, curSForSpline)
 * between calls, so distances must not decrease unless Init runs again. Past the measured length
 * they return getPoint(spline.Duration).
 */
using UnityEngine;

public class yunsuSpline : MonoBehaviour {

	public int splinePointCount;

	[HideInInspector]
	public float[] curSplinePoint;

	public SplineController spline;
	[HideInInspector]
	public float sForSpline;
	[HideInInspector]
	public float curSForSpline;

	[HideInInspector]
	public int index;
	[HideInInspector]
	public UnityEngine.Vector3 curPosition;

	public enum KeepKind
	{
		NONE,
		SPLINE,
		SPEED
	}
	public KeepKind keepKind = KeepKind.SPLINE;
	public void Init()
	{
		spline.Setup (false);

		sForSpline = 0;
		curSForSpline = 0;
		curSplinePoint = new float[splinePointCount];
		
		Debug.Log (curSplinePoint.Length);
		index = 0;
		for (int i = 0; i < splinePointCount; i++) 
		{
			if(i != 0)
			{
				// Entry i holds the straight distance from sample i-1 to sample i, with samples at
				// t = i/splinePointCount. The last sample is at (n-1)/n, so the tail beyond it is
				// not measured.
				curSplinePoint[i] = Vector3.Distance (spline.getPoint (1.0f / splinePointCount * i),spline.getPoint (1.0f / splinePointCount * (i - 1)));
				sForSpline += curSplinePoint[i];
			}
			else
			{
				curSplinePoint[i] = 0;
			}
		}
	}

	private Vector3 GetPositionKeepSpline(float curS)
	{
		while (index < splinePointCount)
		{
			if (curSForSpline + curSplinePoint[index] > curS)
			{
				// Converts the leftover distance into a parameter inside the segment. With 10
				// points, index 3, 5 units passed and a chord of 2, a distance of 6 gives rates
				// 0.5, then 0.05, so t = 0.2 + 0.05 = 0.25.
				float rates = (curS - curSForSpline) / curSplinePoint [index];
				rates = 1.0f / splinePointCount * rates;
				curPosition = spline.getPoint (1.0f / splinePointCount * (index - 1) + rates);
				break;
			}
			while (true)
			{
				if(index > splinePointCount - 1)
				{
					curPosition = spline.getPoint (spline.Duration);
					break;
				}
				if (curSForSpline + curSplinePoint[index] > curS)
				{
					break;
				}
				else
				{
					curSForSpline += curSplinePoint[index];
					index += 1;
				}
			}
		}

		return curPosition;
	}

	private Vector3 GetPositionKeepSpeed(float curS)
	{
		while (index < splinePointCount)
		{
			if (curSForSpline + curSplinePoint[index] > curS)
			{
				// This moves by the exact leftover distance along the current chord, from sample
				// index-1 toward sample index, giving a steady pace but leaving the curve between samples.
				curPosition = Vector3.Normalize (spline.getPoint (1.0f / splinePointCount * index) - spline.getPoint (1.0f / splinePointCount * (index - 1))) * 
					(curS - curSForSpline) + spline.getPoint (1.0f / splinePointCount * (index - 1));
				break;
			}
			while (true)
			{
				if(index > splinePointCount - 1)
				{
					curPosition = spline.getPoint (spline.Duration);
					break;
				}
				if (curSForSpline + curSplinePoint[index] > curS)
				{
					break;
				}
				else
				{
					curSForSpline += curSplinePoint[index];
					index += 1;
				}
			}
		}
		
		return curPosition;
	}

	public Vector3 GetPositionWithSpeedAndTime(float speed,float time)
	{
		switch (keepKind)
		{
			case KeepKind.NONE:
				// NONE ignores speed and passes time straight to getPointAtTime after setting
				// Duration to the measured length.
				spline.Duration = sForSpline;
				return spline.getPointAtTime (time);
			case KeepKind.SPEED:
				return GetPositionKeepSpeed (speed * time);
			case KeepKind.SPLINE:
				return GetPositionKeepSpline (speed * time);
			default:
				Debug.LogError("please check your KeepKind, is wrong");
				Debug.Break ();
				break;
		}
		return spline.getPointAtTime (0);
	}

	public Vector3 GetPositionWithDistance(float distance)
	{
		switch (keepKind)
		{
			case KeepKind.SPEED:
				return GetPositionKeepSpeed (distance);
			case KeepKind.SPLINE:
				return GetPositionKeepSpline (distance);
		default:
			Debug.LogError("please check your KeepKind, is wrong");
			Debug.Break ();
			break;
		}
		// There is no NONE case here, so that mode logs an error, pauses the editor through
		// Debug.Break and returns getPointAtTime(0).
		return spline.getPointAtTime (0);
	}
}
