using UnityEngine;

/// <summary>
/// Walks to its target at SpeedCharacter units a second; while fighting it walks to
/// target_for_attake and, within reach, hurts it by damage a second.
/// </summary>
public class AIChar : MonoBehaviour
{
    public float SpeedCharacter = 1;
    public float damage = 1;
    public float reach = 1.5f;
    public Transform target_for_attake;
    Vector3 target;
    bool hasTarget;
    bool isFighting;

    public void SetTarget(Vector3 position)
    {
        target = position;
        hasTarget = true;
    }

    public void FigthingOn()
    {
        isFighting = true;
    }

    public void FigthingModeOff()
    {
        isFighting = false;
    }

    void Update()
    {
        if (isFighting && target_for_attake)
        {
            if (Vector3.Distance(transform.position, target_for_attake.position) <= reach)
            {
                target_for_attake.GetComponent<CharLife>().SetDamage(damage * Time.deltaTime, 1f);
                return;
            }
            SetTarget(target_for_attake.position);
        }
        if (hasTarget)
            transform.position = Vector3.MoveTowards(transform.position, target, SpeedCharacter * Time.deltaTime);
    }
}
