/*
 * Remembers the last woken menu in Instance, together with its user panel.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;
    public GameObject userPanel;

    void Awake()
    {
        Instance = this;
    }
}
