/*
 * Empty MonoBehaviour: its constructor, Start and Update contain no code.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	public LevelController() {
	}

    void Start() {
	}
	
	void Update() {
	}
}
