/*
 * Runs a timed cut scene. On start it hides the user panel, switches the player off through
 * QuestSystem, mutes the MMusic source and parents a copy of QuestUI under QuestPanel. After
 * timeLife seconds, Update calls Stop. Stop restores all of that, hands the player back at a child
 * PlayerPosMarker if one exists, and destroys the scene and its UI.
 */
using UnityEngine;

public class CatSceneLife : MonoBehaviour {

    float startTime;
    public GameObject QuestUI;
    GameObject curUi;
    static public CatSceneLife inst;

    public float timeLife=28;
    // Use this for initialization
    void Start ()
    {
        // A negative timeLife ends the scene at once, and Stop then skips its restore block
        // because nothing was switched off.
        if (timeLife < 0) {
            Stop();
            return;
        }
        startTime = Time.time;
        if (GameMenu.Instance) GameMenu.Instance.userPanel.SetActive(false); 
        if (QuestSystem.inst) QuestSystem.inst.PlayerSwitchOff();
       GameObject canvas= GameObject.Find("QuestPanel");

        GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = false;
        if (QuestUI)
            curUi = Instantiate(QuestUI);
        if (curUi)
            curUi.transform.SetParent(canvas.transform);
        inst = this;
    }
	
    public void Stop()
    {
        if (timeLife >= 0)
        {
            if (GameMenu.Instance) GameMenu.Instance.userPanel.gameObject.SetActive(true);
            GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = true;
            if (QuestSystem.inst)
            {
                if (GetComponentInChildren<PlayerPosMarker>())
                    QuestSystem.inst.PlayerSwitchOnInPos(GetComponentInChildren<PlayerPosMarker>().transform);
                else
                    QuestSystem.inst.PlayerSwitchOnInPos(null);
            }
        }
        // Children marked DontDestroyCatSceneObject are unparented first, so the Destroy below
        // does not take them with the scene.
        foreach (DontDestroyCatSceneObject ddobject in GetComponentsInChildren<DontDestroyCatSceneObject>())
        {
            ddobject.transform.SetParent(null);
        }
        Destroy(gameObject);
        if (curUi)
            Destroy(curUi);
    }
	// Update is called once per frame
	void Update ()
    {
	    if (Time.time > startTime+timeLife)
        {
            Stop();
        }
	}
}
