using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// Marks the character that the player controls.
    /// </summary>
    public class ThirdPersonUserControl : MonoBehaviour
    {
    }
}
