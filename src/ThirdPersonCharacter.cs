using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// The game's own copy of the character: its stamina, and whether it may stand up.
    /// </summary>
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float staminaParam = 100;
        bool isStandable = true;

        public void SetIsStandable(bool standable)
        {
            isStandable = standable;
        }
    }
}
