using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A quest: Completed ends it once and switches its object off, so that its parts stop; while
/// isTimeout, time counts down and at 0 the quest fails.
/// </summary>
public class BaseQuest : MonoBehaviour
{
    public Text textProgress;
    public bool isTimeout;
    public float time;
    bool isCompleted;

    void Update()
    {
        if (isTimeout)
        {
            time -= Time.deltaTime;
            if (time <= 0)
                Completed(false);
        }
    }

    public void ProgressText(string text)
    {
        textProgress.text = XLocalization.Get(text);
    }

    public void Completed(bool success)
    {
        if (isCompleted)
            return;
        isCompleted = true;
        GTAQuestSystem.QuestCompleted(success);
        gameObject.SetActive(false);
    }
}
