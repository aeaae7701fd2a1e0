using UnityEngine;

/// <summary>
/// The NPC prefabs, each with its NpcTypes.
/// </summary>
public class NpcAsset : MonoBehaviour
{
    public static NpcAsset Instance;
    public NpcTypes[] npcs;

    void Awake()
    {
        Instance = this;
    }

    public NpcTypes GetRandomNpc(NpcTypes.NpcType type)
    {
        NpcTypes[] ofType = System.Array.FindAll(npcs, npc => npc.type == type);
        return ofType[Random.Range(0, ofType.Length)];
    }
}
