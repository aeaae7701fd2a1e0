using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A notification made from the UINotification prefab: an icon and a text that go after their
/// time; a click on it calls onClick.
/// </summary>
public class UINotification : MonoBehaviour
{
    private const string goNameNotification = "UINotification";
    public Image icon;
    public Text text;
    float timeLeft;
    UnityAction onClick;

    public static void ShowNotification(Sprite icon, string text, float time, bool isImportant, UnityAction onClick, UINotificationParameters parameters)
    {
        UINotification notification = Instantiate(Resources.Load<UINotification>(goNameNotification));
        notification.icon.sprite = icon;
        notification.text.text = text;
        notification.timeLeft = time;
        notification.onClick = onClick;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
            Destroy(gameObject);
    }

    public void OnClick()
    {
        onClick();
    }
}
