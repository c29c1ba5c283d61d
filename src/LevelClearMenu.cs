/*
 * Shows the level-clear reward and saves progress: Start adds the reward to the saved score,
 * unlocks at most one level and runs the score count-up. Each button handler sets
 * Constants.scenetoload before UIManager.SceneToLoad, and level 15 counts as the last level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelClearMenu : MonoBehaviour
{
    public Text score;
    int add;
    void Start()
    {
        StartCoroutine("Reward");
        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score")+Constants.reward);
        Debug.Log("playerpre"+PlayerPrefs.GetInt("score"));
        if(Constants.currentlevel!=15)
        {
            // Unlocks a level only while the saved count is below the current level, so replaying
            // an earlier level adds nothing.
            if(PlayerPrefs.GetInt("unlocklevels")<Constants.currentlevel)
            {
                PlayerPrefs.SetInt("unlocklevels", PlayerPrefs.GetInt("unlocklevels") + 1);
            }
        }
    }

    void Update()
    {

    }
    IEnumerator Reward()
    {
        for(int i=0;i<Constants.reward;i++)
        {
            if(add< Constants.reward)
            {
                // Adds five after checking, so a reward of 12 shows 5, 10, then 15.
                add += 5;
                score.text = "Score  <Color=yellow>" + add.ToString()+"</Color>";

            }
            
            // A realtime wait keeps counting even when the time scale is zero.
            yield return new WaitForSecondsRealtime(0.01f);
        }
    }
    public void Next()
    {
        if(Constants.currentlevel!=15)
        {
            Constants.currentlevel++;
            Constants.scenetoload = 1;
        }
        else
        {
           Constants.scenetoload = 0;
        }
        UIManager.SceneToLoad();

    }
    public void MainMenu()
    {
        Constants.scenetoload = 0;
        UIManager.InstantitatePrefab("Loading");
        UIManager.SceneToLoad();
        Destroy(this.gameObject);

    }
    public void Restart()
    {
        Constants.scenetoload = 1;
        UIManager.SceneToLoad();
    }
}
