using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The car button: on foot the player gets into the nearest car within reach and rides with it; in
/// a car the player gets out.
/// </summary>
public class CarEnterBtn : MonoBehaviour
{
    public static CarEnterBtn inst;
    public float reach = 3f;
    public UnityEvent<CharLife, CarLife> OnGetInTheCar;
    public UnityEvent<CharLife, CarLife> OnGetOutTheCar;
    CarLife car;

    void Awake()
    {
        inst = this;
    }

    public void OnClick()
    {
        Transform player = CharParameters.inst.transform;
        if (car)
        {
            CarLife left = car;
            car = null;
            player.SetParent(null);
            OnGetOutTheCar.Invoke(player.GetComponent<CharLife>(), left);
            return;
        }
        float nearest = reach;
        foreach (CarLife c in FindObjectsOfType<CarLife>())
        {
            float distance = Vector3.Distance(c.transform.position, player.position);
            if (distance <= nearest)
            {
                nearest = distance;
                car = c;
            }
        }
        if (car)
        {
            player.position = car.transform.position;
            player.SetParent(car.transform);
            OnGetInTheCar.Invoke(player.GetComponent<CharLife>(), car);
        }
    }

    public Transform GetTargetCar()
    {
        return car ? car.transform : null;
    }
}
