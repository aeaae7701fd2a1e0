/*
 * Completes the BaseQuest on this object, or else the nearest one above it, when any CinimaTrigger
 * raises OnShowCinima.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CinimaJob : MonoBehaviour {

	void OnEnable() {
		// Only triggers already registered at enable time are subscribed.
		foreach(CinimaTrigger cinima in CinimaTrigger.listCinimas) {
			cinima.OnShowCinima.AddListener(OnShowCinima);
		}
	}

	void OnDisable() {
		foreach(CinimaTrigger cinima in CinimaTrigger.listCinimas) {
			cinima.OnShowCinima.RemoveListener(OnShowCinima);
		}
	}

	void OnShowCinima() {
        if (GetComponent<BaseQuest>())
        {
            GetComponent<BaseQuest>().Completed(true);
        }
        else
        {
            GetComponentInParent<BaseQuest>().Completed(true);
        }
	}
}
