/*
 * Keeps an NPC idle until the player comes within maxFollowRadius. It then wakes the NPC's AIChar
 * and ThirdPersonCharacter and steers it every frame to a point 1.5 units from the player on the
 * NPC's side, with fighting forced off. startFollowRadius is used only for the green editor gizmo.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class FollowToPlayerNPC : MonoBehaviour
{
    public float startFollowRadius;
    public float maxFollowRadius;

    private AIChar ai;
    private Transform player;
    private Transform m_transform;
    private ThirdPersonCharacter tpc;

    void Awake()
    {
        ai = GetComponent<AIChar>();
        m_transform = transform;
        tpc = GetComponent<ThirdPersonCharacter>();
    }

    // Use this for initialization
    void Start ()
    {
        // Both components start disabled, so the NPC stands still until Update first finds the
        // player in range.
        tpc.SetIsStandable(false);
        tpc.enabled = false;
        ai.enabled = false;
        player = CharParameters.inst.transform;
    }

    // Update is called once per frame
    void Update ()
    {
        // Once the AIChar is gone, the component removes itself.
        if (!ai)
        {
            Destroy(this);
            return;
        }
        ai.FigthingModeOff();
        ai.target_for_attake = null;

        if (player && Vector3.Distance(transform.position, player.position) <= maxFollowRadius)
        {
            if (!tpc.enabled)
            {
                ai.enabled = true;

                // The ray runs from the player toward the NPC, and GetPoint(1.5) lands 1.5 units
                // from the player: with the player at the origin and the NPC at (10,0,0), the
                // result is (1.5,0,0).
                Vector3 target = new Ray(player.position, m_transform.position - player.position).GetPoint(1.5f);
                ai.SetTarget(target);

                tpc.SetIsStandable(true);
                tpc.enabled = true;
            }
            
            if (ai.enabled)
            {
                Vector3 target = new Ray(player.position, m_transform.position - player.position).GetPoint(1.5f);
                ai.SetTarget(target);
                ai.SpeedCharacter = 1;
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, startFollowRadius);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, maxFollowRadius);
    }
}
