/*
 * Runs an endless taxi job. ActiveSubQuest moves to the next route, spawns a random foot-passenger
 * NPC at its start point and takes the player's car from CarEnterBtn. Update moves through NONE or
 * GO_TO_PASSENGER until the car is within distanceToCar of the passenger, then hides the passenger
 * as TAKE_PASSENGER. Reaching the end point pays money gold, followed by a wait of delayNextCar
 * seconds before the next fare. CarEnterBtn events switch the stage as the player enters or leaves
 * a car, and subscribing is retried in Update until CarEnterBtn.inst exists.
 */
using UnityEngine;

public class TaxiPermanently : MonoBehaviour {

	public enum STAGE_QUEST
	{
		NONE,
		GO_TO_PASSENGER,
		TAKE_PASSENGER
	}

    public MiniMapMark taxiMiniMapMark;
    [System.Serializable]
    public class DataPositions
    {
        public GameObject startPosition;
        public GameObject endPosition;
    }
    public DataPositions[] positions;
    /// <summary>
    /// Starts at -1 so the first NextDataPositions call lands on route 0.
    /// </summary>
    private int indexPosition = -1;

    bool isWaitNextCar;
    float lastTimeWaitNextCar;

    public int money = 100;
    public float delayNextCar = 5f;
    public string idMessageComplite = "GoldEarned";
    private STAGE_QUEST stageQuest;

    CharLife passenger_charLige;
    CarLife passenger_Car;
    Transform tr_playerCar;
    Transform tr_passenger;
    AIChar botAIChar;

	[SerializeField]
	float distanceToCar = 5f;

    CarEnterBtn carEnterBtn;

	void OnEnable() {
		// Subscribing and starting the first fare happen together, so Update's later attempt runs
		// only if this one found no CarEnterBtn.
		if (CarEnterBtn.inst) {
			carEnterBtn = CarEnterBtn.inst;
			carEnterBtn.OnGetInTheCar.AddListener (OnGetInTheCar);
			carEnterBtn.OnGetOutTheCar.AddListener (OnGetOutTheCar);
			ActiveSubQuest ();
		}
	}

    void OnDisable()
    {
        if (!carEnterBtn) return;
        carEnterBtn.OnGetInTheCar.RemoveListener (OnGetInTheCar);
		carEnterBtn.OnGetOutTheCar.RemoveListener (OnGetOutTheCar);
    }

    // Update is called once per frame
    void Update()
	{
		if (CarEnterBtn.inst && !carEnterBtn)
		{
			carEnterBtn = CarEnterBtn.inst;
			carEnterBtn.OnGetInTheCar.AddListener (OnGetInTheCar);
			carEnterBtn.OnGetOutTheCar.AddListener (OnGetOutTheCar);
			ActiveSubQuest ();
		}
		if (!carEnterBtn) return;
		
        // While waiting, all stage logic is paused as lastTimeWaitNextCar counts up to
        // delayNextCar; 5 seconds at 60 fps takes 300 frames.
        if (isWaitNextCar)
        {
            lastTimeWaitNextCar += Time.deltaTime;
            if(lastTimeWaitNextCar >= delayNextCar)
            {
				lastTimeWaitNextCar = 0f;
                isWaitNextCar = false;
                ActiveSubQuest();
            }
            return;
        }
        
		// A dead passenger resets the route index to 0 and the next fare starts at once.
		if (passenger_charLige.lifes <= 0)
		{
            indexPosition = 0;
            ActiveSubQuest();
            return;
		}
        
		// In NONE the passenger walks to its start point; in GO_TO_PASSENGER, set when the player
		// enters a car, it stands where it is. Both stages hand over at distanceToCar.
		if (stageQuest == STAGE_QUEST.NONE)
		{
            taxiMiniMapMark.target = tr_passenger;
            botAIChar.SetTarget(positions[indexPosition].startPosition.transform.position);
            botAIChar.target_for_attake = null;

            if (!positions[indexPosition].startPosition.activeSelf)
                positions[indexPosition].startPosition.SetActive(true);
            if (positions[indexPosition].endPosition.activeSelf)
                positions[indexPosition].endPosition.SetActive(false);

            // Pickup needs a known car, and OnGetOutTheCar clears tr_playerCar, so after the
            // player leaves a car no pickup happens until they enter one.
            if (tr_playerCar && Vector3.Distance(tr_passenger.position, tr_playerCar.position) <= distanceToCar)
			{
				tr_passenger.gameObject.SetActive (false);
                stageQuest = STAGE_QUEST.TAKE_PASSENGER;
            }
		}

        if (stageQuest == STAGE_QUEST.GO_TO_PASSENGER)
        {
            taxiMiniMapMark.target = tr_passenger;
            botAIChar.SetTarget(botAIChar.transform.position);
            botAIChar.target_for_attake = null;

            if (!positions[indexPosition].startPosition.activeSelf)
                positions[indexPosition].startPosition.SetActive(true);
            if (positions[indexPosition].endPosition.activeSelf)
                positions[indexPosition].endPosition.SetActive(false);

            if (tr_playerCar && Vector3.Distance(tr_passenger.position, tr_playerCar.position) <= distanceToCar)
            {
                tr_passenger.gameObject.SetActive(false);
                stageQuest = STAGE_QUEST.TAKE_PASSENGER;
            }
        }

		if (stageQuest == STAGE_QUEST.TAKE_PASSENGER)
		{
            taxiMiniMapMark.target = null;
            if (positions[indexPosition].startPosition.activeSelf)
                positions[indexPosition].startPosition.SetActive(false);
            if (!positions[indexPosition].endPosition.activeSelf)
                positions[indexPosition].endPosition.SetActive(true);

			// A destroyed taxi fails the whole parent quest, not just this fare.
			if (passenger_Car.Lifes <= 0)
			{
				transform.GetComponentInParent<BaseQuest>().Completed(false);
                return;
            }

            // On arrival the passenger is set down beside the car and its map indicator removed.
            // The gold is paid and a notification shown; isWaitNextCar then stops stage checks
            // until the next fare.
            if (Vector3.Distance(positions[indexPosition].endPosition.transform.position, tr_playerCar.position) <= distanceToCar)
			{
				GetOutPassenger ();

				IndicateObjOnMap iobom = tr_passenger.GetComponent<IndicateObjOnMap> ();
				if (iobom) {
					iobom.enabled = false;
					DestroyImmediate (iobom);
				}
                positions[indexPosition].endPosition.SetActive(false);

                AchievementsManager.AddGold(money);
                if (AchievementsUI.Instance)
                {
                    UINotification.ShowNotification(null, XLocalization.Get(idMessageComplite) + " " + money, 3f, false, AchievementsUI.Instance.ShowProfileWindow, UINotificationParameters.TopSmall);
                }
                isWaitNextCar = true;
            }      
		}
	}

    /// <summary>
    /// Advances to the next route and hides every start and end marker; past the last route it
    /// wraps to 0 and returns false. With 3 routes, index 2 becomes 3, wraps to 0 and returns
    /// false.
    /// </summary>
    bool NextDataPositions()
    {
        indexPosition++;

        foreach (DataPositions obj in positions)
        {
            obj.startPosition.SetActive(false);
            obj.endPosition.SetActive(false);
        }

        if (indexPosition >= positions.Length)
        {
            indexPosition = 0;
            return false;
        }
        return true;
    }

	void ActiveSubQuest()
    {
        stageQuest = STAGE_QUEST.NONE;
        
        if(!NextDataPositions())
        {
            indexPosition = 0;
        }

        // The passenger, its CharLife and AIChar references are all replaced, so Update always
        // works on the newest spawn.
        GameObject passenger = SpawnHuman(positions[indexPosition].startPosition.transform.position);
        passenger_charLige = passenger.GetComponent<CharLife>();
        tr_passenger = passenger.transform;
        botAIChar = passenger.GetComponent<AIChar>();
        tr_playerCar = CarEnterBtn.inst.GetTargetCar();
        if (tr_playerCar)
        {
            passenger_Car = tr_playerCar.GetComponent<CarLife>();
        }
    }

	void GetOutPassenger()
	{
		Vector3 pos = tr_playerCar.position;
        // Random.Range(0,100) yields 0 to 99, so values 51 to 99 put the passenger 1.5 units to
        // the car's right and 0 to 50 to its left.
        float side = (Random.Range(0, 100) > 50) ? 1 : -1;
        tr_passenger.position = new Ray(pos, tr_playerCar.right).GetPoint(1.5f*side);
        tr_passenger.gameObject.SetActive(true);
    }

    void OnGetInTheCar(CharLife charLife, CarLife carLife)
	{
		bool isPlayer = charLife.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null;
        if (isPlayer)
        {
            passenger_Car = carLife;
            tr_playerCar = carLife.transform;
			stageQuest = STAGE_QUEST.GO_TO_PASSENGER;
        }
	}

	void OnGetOutTheCar(CharLife charLife, CarLife carLife)
    {
		bool isPlayer = charLife.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null;
		if (isPlayer)
		{
			// Leaving the car mid-fare drops the passenger beside it and returns to
			// GO_TO_PASSENGER, so the passenger has to be picked up again.
			if(stageQuest == STAGE_QUEST.TAKE_PASSENGER)
			{
				GetOutPassenger ();
				stageQuest = STAGE_QUEST.GO_TO_PASSENGER;
			}
			passenger_Car = null;
			tr_playerCar = null;
        }
	}

    GameObject SpawnHuman(Vector3 position)
    {
        GameObject npc_prefab = NpcAsset.Instance.GetRandomNpc(NpcTypes.NpcType.footPassangers).gameObject;
        GameObject newNpc = Instantiate(npc_prefab);
        newNpc.transform.position = position;
        return newNpc;
    }
}
