using UnityEngine;

/// <summary>
/// Has no behaviour of its own; only its presence on an object matters.
/// </summary>
public class ShowLogotipCatScene : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
