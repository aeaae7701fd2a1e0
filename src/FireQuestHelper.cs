using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Escort zone: completes the parent quest once every NPC that started as a child has left the
/// trigger.
/// </summary>
public class FireQuestHelper : MonoBehaviour
{
    private List<AIChar> npcs = new List<AIChar>();

    // Use this for initialization
    void Start ()
    {
        npcs.AddRange(GetComponentsInChildren<AIChar>());
    }

    void OnTriggerExit(Collider col)
    {
        // The nearest AIChar above the collider is checked, so colliders on any child of an NPC count.
        AIChar npc = col.GetComponentInParent<AIChar>();
        if (npc)
        {
            if(npcs.Contains(npc))
                RemoveNPC(npc);
        }
    }

    void AddNPC(AIChar npc)
    {
        npcs.Add(npc);
    }

    void RemoveNPC(AIChar npc)
    {
        npcs.Remove(npc);
        // Each NPC leaving stops following the player.
        npc.GetComponent<FollowToPlayerNPC>().enabled = false;

        // The helper is destroyed only when a parent BaseQuest exists.
        if (npcs.Count == 0)
        {
            BaseQuest bq = GetComponentInParent<BaseQuest>();
            if (bq)
            {
                bq.Completed(true);
                Destroy(gameObject);
            }
        }
    }
}
