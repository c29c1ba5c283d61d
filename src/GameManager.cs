/*
 * Sets up a play scene. Awake unpauses time, records the singleton and instantiates the level
 * prefab. Start then applies the chosen car texture, picks a snow or desert sky at random, resets
 * respawn state and applies the saved music and sound settings. Start finds its objects by tag
 * after Awake has run.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public Material snowskybox;
    public Material desertskybox;
    public GameObject snowmountains;
    public GameObject desertmountains;
    int rand;
    public Texture[] cartexture;

    AudioSource bgmusic;
    GameObject carbody;

    void Awake()
    {
        Time.timeScale=1;
        instance=this;
        InstantiateLevel();
    }

    // Use this for initialization
    void Start()
    {
        // For integers the upper bound is exclusive, so rand is 1 or 2, giving snow or desert
        // about half the time each.
        rand=UnityEngine.Random.Range(1, 3);

        carbody=GameObject.FindGameObjectWithTag("carbody");
        bgmusic=GameObject.FindGameObjectWithTag("hudmenu").GetComponent<AudioSource>();
        carbody.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture= cartexture[Constants.currentcar];
        if(rand==1)
        {
            RenderSettings.skybox=snowskybox;
            snowmountains.SetActive(true);
        }
        else
        {
            RenderSettings.skybox = desertskybox;
            desertmountains.SetActive(true);
        }

        Constants.respawntriggered=false;
        Constants.Levellife=2;

        // GetInt returns 0 for a missing key, so music stays muted until a value of 1 is saved.
        if(PlayerPrefs.GetInt("music")==0)
        {
            Debug.Log("volume1");
            bgmusic.volume=0f;
        }
        else if(PlayerPrefs.GetInt("music")==1)
        {
            Debug.Log("volume0");
            bgmusic.volume=1;
        }

        if(PlayerPrefs.GetInt("Sound")==0)
        {
            Debug.Log("audio0");
            AudioListener.volume=0f;
        }
        else if(PlayerPrefs.GetInt("Sound")==1)
        {
            Debug.Log("audio1");
            AudioListener.volume=1f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InstantiateLevel()
    {
        // Loads the prefab by a two-digit name; for example, currentlevel 3 gives Level/Level03.
        Instantiate(Resources.Load("Level/Level" + Constants.currentlevel.ToString("00")));
    }

}
