/*
 * Gives an NPC a type; footPassangers is the only value and the default.
 */
using UnityEngine;

public class NpcTypes : MonoBehaviour
{
    public enum NpcType
    {
        footPassangers
    }

    public NpcType type;
}
