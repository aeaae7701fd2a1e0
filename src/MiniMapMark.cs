using UnityEngine;

/// <summary>
/// The mark stays on its target.
/// </summary>
public class MiniMapMark : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target)
            transform.position = target.position;
    }
}
