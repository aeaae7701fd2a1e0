/*
 * An empty component; it adds nothing to its object but its type.
 */
using UnityEngine;

public class DontDestroyCatSceneObject : MonoBehaviour
{
}
