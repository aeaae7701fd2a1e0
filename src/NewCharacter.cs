using UnityEngine;

public class NewCharacter : MonoBehaviour {

	public Transform SpawnChar;

	// Use this for initialization
	void Awake () {
		// Runs in Awake, so ChangeCharacter.Instance must already exist here.
		ChangeCharacter.Instance.NextRandomChar (SpawnChar);
	}
}
