using UnityEngine;

/// <summary>
/// Tags an object with a number, e.g. the gun id of a trial gun in the scene.
/// </summary>
public class IDScript : MonoBehaviour
{
	public int id;
}
