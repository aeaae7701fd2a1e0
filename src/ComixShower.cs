using UnityEngine;

/// <summary>
/// Activates the comic object at start and exposes itself as Instance.
/// </summary>
public class ComixShower : MonoBehaviour
{
    public static ComixShower Instance;
    public GameObject comix;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ()
	{
		ShowComix();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void ShowComix()
    {
        comix.SetActive(true);
    }
}
