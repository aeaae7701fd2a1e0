/*
 * Damages any CharLife collider inside the trigger at damage per second, scaled by frame time.
 */
using UnityEngine;

public class DamageArea : MonoBehaviour
{
    public float damage;

    void OnTriggerStay(Collider col)
    {
        var charLife = col.GetComponent<CharLife>();
        if (charLife)
        {
            charLife.SetDamage(damage*Time.deltaTime, 1f);
        }
    }
}
