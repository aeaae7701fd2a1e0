/*
 * Holds a character's life; damage times multiplier lowers it, never below zero.
 */
using UnityEngine;

public class CharLife : MonoBehaviour
{
    public float lifes = 100;

    public void SetDamage(float damage, float multiplier)
    {
        lifes = Mathf.Max(0, lifes - damage * multiplier);
    }
}
