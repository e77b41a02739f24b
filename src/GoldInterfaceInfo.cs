using UnityEngine;

/// <summary>
/// Holds the free-gold widgets of the gold page; it has no behaviour of its own.
/// </summary>
public class GoldInterfaceInfo : MonoBehaviour
{
	public GameObject	_freeGetGold;
	public GameObject	_wait;
}
