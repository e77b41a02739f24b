using UnityEngine;

/// <summary>
/// Holds the move speed and length settings for a death laser.
/// </summary>
public class DeathLaserTest : MonoBehaviour 
{
    /// <summary>
    /// The speed is in units per second and the length in world units.
    /// </summary>
    public float m_laserMoveSpeed = 3f;
    public float m_laserLength = 0.5f;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
