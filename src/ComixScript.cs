/*
 * Plays a paged comic with game time frozen and the MMusic source stopped. Each left click shows
 * the next sprite with its localized text. After the last page, EndComix saves the shown flag to
 * PlayerPrefs, restores time scale 1, restarts the music and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComixScript : MonoBehaviour {

    public GameObject back;
    public Image comixImage;
    public Text comixText;

    public Sprite[] comixSprites;
    public string[] comixTexts;

    private int currentComixID;
    private AudioSource aS;

    private bool comixShown;

	void Start () {
        aS = GameObject.Find("MMusic").GetComponent<AudioSource>();
        aS.Stop();
        Time.timeScale = 0f;
        LoadComix();
        if (comixShown)
            EndComix();

        // Starts at -1 so the first NextComix increment shows page 0; with three sprites, the
        // third click reaches index 3 and ends.
        currentComixID = -1;
        NextComix();
	}

    void Update () {
        if (Input.GetMouseButtonDown(0))
            NextComix();
	}

    void SaveComix() {
        PlayerPrefs.SetInt("ComisShown", comixShown ? 1 : 0);
    }

    void LoadComix() {
        comixShown = PlayerPrefs.GetInt("ComisShown", 0) == 1;
    }

    void NextComix() {
        currentComixID++;
        if(currentComixID >= comixSprites.Length) {
            EndComix();
            return;
        }

        comixImage.sprite = comixSprites[currentComixID];
        comixText.text = XLocalization.Get(comixTexts[currentComixID]);
    }

    void EndComix() {
        comixShown = true;
        SaveComix();
        Time.timeScale = 1f;
        aS.Play();
        Destroy(gameObject);
    }

    public void ShowComix()
    {
        back.SetActive(true);
    }
}
