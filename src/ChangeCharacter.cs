using UnityEngine;

public class ChangeCharacter : MonoBehaviour
{
    public static ChangeCharacter Instance;
    public GameObject[] characters;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Makes a random one of the characters at the point.
    /// </summary>
    public void NextRandomChar(Transform point)
    {
        GameObject character = Instantiate(characters[Random.Range(0, characters.Length)]);
        character.transform.position = point.position;
    }
}
