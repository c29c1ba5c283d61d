/*
 * Fail screen that pauses play and offers restart, main menu or respawning at the stored pose.
 * Respawning is offered only while lives remain and a respawn point has been triggered. Each
 * Respawn spends one of the two lives GameManager.Start gives a level.
 */
using UnityEngine;

public class LevelFailMenu : MonoBehaviour
{
    public RCC_CarControllerV3 car;
    public GameObject respawn;
    void Start()
    {
        car=FindObjectOfType<RCC_CarControllerV3>();
        Debug.Log("levellife" + Constants.Levellife);
        Debug.Log("respawn" + Constants.respawntriggered);
        // The respawn button is hidden once lives reach 0 or when no respawn point has been
        // triggered.
        if (Constants.Levellife==0 || Constants.respawntriggered==false)
        {
            respawn.SetActive(false);
        }
        UIManager.Instance.DisableHudmenu();
        // Pauses the game; Respawn, MainMenu or GameManager.Awake sets the scale back to 1.
        Time.timeScale=0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Restart()
    {
        Constants.scenetoload=1;
        UIManager.SceneToLoad();
    }

    public void MainMenu()
    {
        Time.timeScale=1;
        Constants.scenetoload=0;
        UIManager.InstantitatePrefab("Loading");
        UIManager.SceneToLoad();
        Destroy(this.gameObject);
    }

    public void Respawn()
    {
        Time.timeScale=1;
        Constants.Levellife--;
        Constants.oncefall=false;
        car.transform.position=Constants.respawnpos;
        car.transform.localEulerAngles=Constants.respawnrot;
        car.speed=0;
        // The rigidbody is frozen while the car is moved. The Invoke below releases it after 0.1
        // s, which only elapses because the time scale was set back to 1 first.
        car.GetComponent<Rigidbody>().isKinematic=true;
        RCC_Camera.instance.SetTarget(car.gameObject);
        Invoke("iskinemetic",.1f);
        UIManager.Instance.Enablehudmenu();
        AdsCallerManager.Instance.ShowRewardBasedVideo();
    }

    void iskinemetic()
    {
        FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().isKinematic=false;
    }

}
