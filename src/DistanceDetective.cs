/*
 * While the flag is on, prints every frame the distance between the two transforms, measured with
 * the start's height replaced by the end's height.
 */
using UnityEngine;

public class DistanceDetective : MonoBehaviour 
{
    public bool m_isShowDistance;
    public Transform m_start;
    public Transform m_end;

    void Update()
    {
        if (m_isShowDistance)
        {
            Vector3 a = m_start.transform.position;
            Vector3 b = m_end.transform.position;
            a.y = b.y;
            print(Vector3.Distance(a, b));
        }
    }
}
