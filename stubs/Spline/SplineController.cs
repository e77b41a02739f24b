// Stand-in for the spline controller plugin (SplineController) (its source isn't here): a Catmull-Rom curve through node Transforms.
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public GameObject SplineRoot;     // its children are the nodes when mTransforms isn't given
    public Transform[] mTransforms;   // the nodes, in order
    public bool AutoClose;            // closed loop: an extra segment from the last node back to the first
    public float Duration = 1f;       // getPointAtTime runs over 0..Duration

    Vector3[] nodes;                  // node world positions, read by Setup

    // Reads the node positions. useTransforms true: mTransforms as set by the caller (ActionMove);
    // false, or mTransforms null: SplineRoot's children in order (yunsuSpline). Call after
    // mTransforms/SplineRoot and AutoClose are set.
    public void Setup(bool useTransforms)
    {
        if ((!useTransforms || mTransforms == null) && SplineRoot != null)
        {
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < SplineRoot.transform.childCount; i++) children.Add(SplineRoot.transform.GetChild(i));
            mTransforms = children.ToArray();
        }
        Transform[] ts = mTransforms ?? new Transform[0];
        nodes = new Vector3[ts.Length];
        for (int i = 0; i < ts.Length; i++) nodes[i] = ts[i].position;
    }

    // t in 0..Duration, the nodes evenly timed over it.
    public Vector3 getPointAtTime(float t)
    {
        return getPoint(Duration > 0f ? t / Duration : 0f);
    }

    // u in 0..1 over the whole curve (clamped): node i sits at i / segments, where segments is the
    // node count minus one, or the node count when AutoClose.
    public Vector3 getPoint(float u)
    {
        int n = nodes == null ? 0 : nodes.Length;
        if (n == 0) return Vector3.zero;
        if (n == 1) return nodes[0];
        int segments = AutoClose ? n : n - 1;
        float s = Mathf.Clamp01(u) * segments;
        int i = System.Math.Min((int)s, segments - 1);
        float f = s - i;
        Vector3 p0 = Node(i - 1), p1 = Node(i), p2 = Node(i + 1), p3 = Node(i + 2);
        return 0.5f * (2f * p1 + (p2 - p0) * f + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (f * f) + (3f * p1 - p0 - 3f * p2 + p3) * (f * f * f));
    }

    // Node k, wrapping round when AutoClose, else held at the ends.
    Vector3 Node(int k)
    {
        int n = nodes.Length;
        if (AutoClose) return nodes[((k % n) + n) % n];
        return nodes[System.Math.Max(0, System.Math.Min(k, n - 1))];
    }
}
