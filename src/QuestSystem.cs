using UnityEngine;

/// <summary>
/// Switches the player off, and on again at a given place.
/// </summary>
public class QuestSystem : MonoBehaviour
{
    public static QuestSystem inst;

    void Awake()
    {
        inst = this;
    }

    public void PlayerSwitchOff()
    {
        CharParameters.inst.gameObject.SetActive(false);
    }

    public void PlayerSwitchOnInPos(Transform pos)
    {
        if (pos)
            CharParameters.inst.transform.position = pos.position;
        CharParameters.inst.gameObject.SetActive(true);
    }
}
