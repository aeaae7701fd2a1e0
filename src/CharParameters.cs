using UnityEngine;

/// <summary>
/// On the player's root object.
/// </summary>
public class CharParameters : MonoBehaviour
{
    public static CharParameters inst;
    public float Max_health = 1;

    void Awake()
    {
        inst = this;
    }
}
