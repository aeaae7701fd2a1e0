/*
 * Holds a car's life, 100 at start; Do's hit subtracts from it.
 */
using UnityEngine;

public class CarLife : MonoBehaviour
{
    public float Lifes = 100;
}
