/*
 * An empty component with no code; only its type is present.
 */
using UnityEngine;

public class PlayerPosMarker : MonoBehaviour
{
}
