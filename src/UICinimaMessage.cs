/*
 * Offers a health or stamina restore for watching a rewarded ad; the text names health when
 * healthRestorePersent is positive, otherwise stamina. The Yes button plays the ad, and its
 * callback adds stamina and adds health clamped to 0 through Max_health times 100. The callback
 * then raises OnViewCinima and closes. Exit just closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.Characters.ThirdPerson;

public class UICinimaMessage : MonoBehaviour {
    public UnityEvent OnViewCinima;
    public float healthRestorePersent;
    public float staminaRestorePersent;
    public Text textMessage;

    public void Start() {
        if(healthRestorePersent > 0) { textMessage.text = XLocalization.Get("Restore health"); }
        else { textMessage.text = XLocalization.Get("Restore stamina"); }
    }

    public void OnClickYes() {
        AdsManager.Instance.ShowRewardedVideo(() => {
            CharParameters.inst.GetComponent<ThirdPersonCharacter>().staminaParam += staminaRestorePersent;
            CharParameters.inst.GetComponent<CharLife>().lifes = Mathf.Clamp(CharParameters.inst.GetComponent<CharLife>().lifes + healthRestorePersent, 0, CharParameters.inst.Max_health * 100);
            OnViewCinima.Invoke();
            Destroy(gameObject);
        });
    }

    public void OnClickExit() {
        Destroy(gameObject);
    }
}
