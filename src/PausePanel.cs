using UnityEngine.SceneManagement;
using UnityEngine;


public class PausePanel : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Restart()
    {
        // Pausing froze time, so it must be restored before reloading or the new scene starts
        // frozen.
        Time.timeScale = 1;
        Constants.scenetoload = 1;
        UIManager.SceneToLoad();
    }
    public void MainhMenu()
    {
        Time.timeScale = 1;
        Constants.scenetoload = 0;
        UIManager.InstantitatePrefab("Loading");
        UIManager.SceneToLoad();
        Destroy(gameObject);
    }
    public void Resume()
    {

        // Time is restored and the HUD re-enabled before this panel removes itself.
        Time.timeScale = 1f;
        UIManager.Instance.Enablehudmenu();
        Destroy(gameObject);
    }
}
