/*
 * Clicking this UI element reloads the first loaded scene by its name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelReset : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData data)
	{
     	SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
	}
	

	// Update is called once per frame
	void Update () {
		
	}
}
