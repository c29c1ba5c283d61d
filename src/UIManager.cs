/*
 * Keeps the most recently awakened UIManager in a static Instance. Static helpers load the scene
 * numbered Constants.scenetoload and instantiate a prefab by its Resources path. The instance
 * methods show or hide the hudmenu object, and Pause combines hiding it with a zero time scale and
 * a PausePanel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
	public static UIManager Instance;
	public GameObject hudmenu;

	void Awake()
	{
		Instance = this;
	}

	public static void SceneToLoad()
	{
		SceneManager.LoadScene(Constants.scenetoload);
	}

	public static void InstantitatePrefab(string name)
	{
		Instantiate(Resources.Load(name));
	}

	public IEnumerator InstantitatePrefabWithDelay(float delay, string name)
	{
		yield return new WaitForSecondsRealtime(delay);
		InstantitatePrefab(name);
	}

	public void DisableHudmenu()
	{
		hudmenu.SetActive(false);
	}

	public void Enablehudmenu()
	{
		hudmenu.SetActive(true);
	}

	// The HUD's pause button; PausePanel.Resume undoes all three.
	public void Pause()
	{
		Time.timeScale = 0;
		DisableHudmenu();
		InstantitatePrefab("PausePanel");
	}
}
