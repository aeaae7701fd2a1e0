/*
 * Counts found items. Each frame, every remaining entry of items within 1.5 units of the player
 * adds one success, posts a localized progress line naming it, and is destroyed. The parent
 * BaseQuest completes as a success once CountSearch finds are made, or as a failure if an item's
 * CharLife reaches zero lifes. Either way, all remaining items are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SearchItems: MonoBehaviour
{
    public int CountSearch;
    int SuccessSearch;
    public List <Transform> items =new List<Transform>();
  
    CharLife passenger_charLige;
    CarLife passenger_Car;
    Transform tr_playerCar;
    Transform tr_passenger;
    AIChar botAIChar;
     static Dictionary<string, int> dp;
    void OnEnable()
    {
   
    }

    void OnDisable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        foreach (Transform tr in items)
        {
            // Destroyed entries stay in the list and are skipped by the null checks here and in
            // DestroyQuest.
            if (tr != null && Vector3.Distance(tr.position, CharParameters.inst.gameObject.transform.position) <= 1.5f)
            {
                String s = "Hero";
                // Only the listed object names get their own label; any other name is shown as
                // Hero.
                switch (tr.gameObject.name)
                {
                    case ("Thom"): s = "Thom"; break;
                    case ("super_boy"): s = "Super Boy"; break;
                    case ("g_b"): s = "Grean Beasts"; break;
                    case ("rope_man"): s = "Rope Man"; break;
                    default: break;

                }
                transform.GetComponentInParent<BaseQuest>().ProgressText(s + " "+ XLocalization.Get("quest_primary_02_extra"));


                    SuccessSearch++;
                Destroy(tr.gameObject);
            }

            // Every item must carry a CharLife component.
            if (tr != null && tr.GetComponent<CharLife>().lifes <= 0)
            {
                DestroyQuest(false);
            }
        }
        if (SuccessSearch >= CountSearch)
        {    
          
            DestroyQuest(true);
        }

    }

    void DestroyQuest(bool  success)
    {
        foreach (Transform tr in items)
        {
            if (tr != null)
                Destroy(tr.gameObject);
            
        }
        transform.GetComponentInParent<BaseQuest>().Completed(success);
    }
    void ActiveSubQuest()
    {
      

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
    }
}
