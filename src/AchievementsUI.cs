/*
 * Remembers the last woken instance in Instance; ShowProfileWindow switches its profile window on.
 */
using UnityEngine;

public class AchievementsUI : MonoBehaviour
{
    public static AchievementsUI Instance;
    public GameObject profileWindow;

    void Awake()
    {
        Instance = this;
    }

    public void ShowProfileWindow()
    {
        profileWindow.SetActive(true);
    }
}
