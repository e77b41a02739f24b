/*
 * Moves every transform under this object, itself included, onto the "Hand" layer, and sets it
 * again each frame on the transforms cached at start.
 */
using UnityEngine;

public class LayerTest : MonoBehaviour 
{
    int m_layer;

    Transform[] m_tran;
    
    void Start () 
    {
        m_layer = LayerMask.NameToLayer("Hand");
        m_tran = transform.GetComponentsInChildren<Transform>();
	}
	
	void Update () 
    {
        foreach (Transform t in m_tran)
        {
            t.gameObject.layer = m_layer;
        }
	}
}
