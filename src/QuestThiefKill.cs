/*
 * Runs a two-stage quest against tr_leader. When the player walks within 2.5 units, the leader
 * turns hostile and the parent BaseQuest switches to a 50-second timed stage with new progress
 * text. The quest completes as a success once the leader's CharLife is gone or at zero lifes. Any
 * quest completion reported through GTAQuestSystem destroys the leader.
 */
using UnityEngine;

public class QuestThiefKill : MonoBehaviour {

    [System.Serializable]
    public class DataPositions
    {
        public GameObject startPosition;
        public GameObject endPosition;
    }
    public DataPositions[] positions;
    int indexPosition = 0;
    public GameObject prefabLeader;

    public enum STAGE_QUEST
    {
        NONE,
        GO_TO_LEADER,
        SURVIVE
    }

    private STAGE_QUEST stageQuest;

    CharLife leader_charLige;
    CharLife woman_charLige;
    CarLife passenger_Car;
    Transform tr_playerCar;
    public Transform tr_leader;
    Transform tr_woman;
    Transform tr_passenger;
    AIChar botAIChar_leader;
    AIChar botAIChar_woman;

    void OnEnable()
    {
        // ActiveSubQuest reads tr_leader here, so it must be assigned before the component is
        // enabled.
        GTAQuestSystem.OnQuestCompleted += OnQuestComplate;
        ActiveSubQuest();
    }

    void OnDisable()
    {
        GTAQuestSystem.OnQuestCompleted -= OnQuestComplate;
    }

    // Update is called once per frame
    void Update()
    {
        if (stageQuest == STAGE_QUEST.GO_TO_LEADER)
        {
            if (Vector3.Distance(tr_leader.position, CharParameters.inst.gameObject.transform.position) <= 2.5f)
            {
                // Moving to SURVIVE first keeps this block from running again on later frames.
                stageQuest = STAGE_QUEST.SURVIVE;
                botAIChar_leader.target_for_attake = CharParameters.inst.gameObject.transform;
                botAIChar_leader.FigthingOn();
                transform.GetComponentInParent<BaseQuest>().isTimeout = true;
                transform.GetComponentInParent<BaseQuest>().time = 50;
                transform.GetComponentInParent<BaseQuest>().ProgressText("quest_primary_05_description");
            }
        }
        // This check runs in every stage, including GO_TO_LEADER, so killing the leader early also
        // completes the quest.
        if (leader_charLige == null || leader_charLige.lifes <= 0)
        {
            transform.GetComponentInParent<BaseQuest>().Completed(true);
        }
    }
    void ActiveSubQuest()
    {
        stageQuest = STAGE_QUEST.GO_TO_LEADER;

        leader_charLige = tr_leader.gameObject.GetComponent<CharLife>();
        botAIChar_leader = tr_leader.gameObject.GetComponent<AIChar>();
    }

    void GetOutPassenger()
    {

    }

    void OnGetInTheCar(CharLife charLife, CarLife carLife)
    {

    }

    void OnGetOutTheCar(CharLife charLife, CarLife carLife)
    {

    }

    void OnQuestComplate(bool state)
    {
        Destroy(tr_leader.gameObject);
    }
}
