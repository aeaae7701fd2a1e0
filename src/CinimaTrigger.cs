/*
 * Marks zones where the player is offered a UICinimaMessage loaded from Resources; the player is
 * found by a root transform equal to CharParameters.inst. Accepting the message re-raises it as
 * this trigger's OnShowCinima, which CinimaJob reaches through the static listCinimas registry.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class CinimaTrigger : MonoBehaviour {
	public static List<CinimaTrigger> listCinimas = new List<CinimaTrigger>();
	private const string goNameMessage = "UICinimaMessage";
	public float limitTime = 30f;
	public float healthRestorePersent;
	public float staminaRestorePersent;
	public UnityEvent OnShowCinima;
	float lastTime;
	UICinimaMessage m_UICinimaMessage;

	void OnEnable() {
		listCinimas.Add(this);
	}
	
	void OnDisable() {
		listCinimas.Remove(this);
	}

	void OnTriggerEnter(Collider c) {
		if(c.transform.root == CharParameters.inst.transform) {
			// Offers at most once per limitTime seconds, and a lastTime of zero marks the first
			// entry. With limitTime 30, entries at 10 and 25 show only one offer.
			if(Time.time-lastTime >= limitTime || lastTime == 0f) {
				lastTime = Time.time;
				m_UICinimaMessage = FindObjectOfType<UICinimaMessage>();
				if(!m_UICinimaMessage) {
					m_UICinimaMessage = Instantiate(Resources.Load<UICinimaMessage>(goNameMessage));
					m_UICinimaMessage.healthRestorePersent = healthRestorePersent;
					m_UICinimaMessage.staminaRestorePersent = staminaRestorePersent;
					m_UICinimaMessage.gameObject.SetActive(true);
					m_UICinimaMessage.OnViewCinima.AddListener(OnShowCinimaFromMessage);
				}
			}
		}
	}

	void OnShowCinimaFromMessage() {
		OnShowCinima.Invoke();
	}
}
