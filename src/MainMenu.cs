/*
 * Runs the main menu. On start it applies the saved music and sound settings to the tagged menu
 * music source, the global audio listener and the toggle button sprites. Its public handlers
 * toggle those settings, start play, quit, open store pages and pick a quality level. Settings
 * persist in PlayerPrefs as 0 or 1 under the keys music and Sound, which Start and the toggles
 * must spell the same way.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenu : MonoBehaviour
{
    public string objectToInstantiate;
    public string objectToDestroy;
    public string menuToDisable;
    AudioSource bgmusic;

    public GameObject Menuscene;
    public GameObject musicbtn;
    public GameObject soundbtn;
    public Sprite musicon, musicoff;
    public Sprite soundon, soundoff;

    // Start is called before the first frame update
    void Start()
    {
        bgmusic = GameObject.FindGameObjectWithTag("menumusic").GetComponent<AudioSource>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved both music and
        // sound take the off branch; any stored value other than 0 or 1 leaves volume and sprite
        // unchanged.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            Debug.Log("volume1");
            bgmusic.volume=0;
            musicbtn.GetComponent<Image>().sprite = musicoff;
        }
        else if(PlayerPrefs.GetInt("music") == 1)
        {
            Debug.Log("volume0");
            bgmusic.volume = 1f;
            musicbtn.GetComponent<Image>().sprite = musicon;
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Debug.Log("audio0");
            AudioListener.volume = 0f;
            soundbtn.GetComponent<Image>().sprite = soundoff;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Debug.Log("audio1");
            AudioListener.volume = 1f;
            soundbtn.GetComponent<Image>().sprite = soundon;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Play()
    {
        // Spawns the configured prefab by name and disables the menu scene before this menu object
        // destroys itself.
        UIManager.InstantitatePrefab(objectToInstantiate);
        
        scenehandler.Instance.disablemenuscene();
        Destroy(gameObject);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void Music()
    {
        // Flips the stored flag and applies the matching volume and sprite in one step: a saved 0
        // becomes volume 1, the on sprite and a saved 1.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            bgmusic.volume=1f;
            musicbtn.GetComponent<Image>().sprite = musicon;
            PlayerPrefs.SetInt("music", 1);
        }
        else if (PlayerPrefs.GetInt("music") == 1)
        {
            bgmusic.volume = 0f;
            musicbtn.GetComponent<Image>().sprite = musicoff;
            PlayerPrefs.SetInt("music",0);
        }
    }
    public void Sound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 1f;
            soundbtn.GetComponent<Image>().sprite = soundon;
            PlayerPrefs.SetInt("Sound", 1);

        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0f;
            soundbtn.GetComponent<Image>().sprite = soundoff;
            PlayerPrefs.SetInt("Sound", 0);
        }
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.monstertrucktwistytracks");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }
    public void High()
    {
        // Quality levels are indices into the project's quality list: 4, 2 and 0 for high, medium
        // and low.
        QualitySettings.SetQualityLevel(4);
    }
    public void Medium()
    {
        QualitySettings.SetQualityLevel(2);
    }
    public void Low()
    {
        QualitySettings.SetQualityLevel(0);
    }
}
