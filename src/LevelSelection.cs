using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	// Level 1 is always open; level n opens once LevelClearMenu has saved "unlocklevels" n - 1.
	public void SelectLevel(int level)
	{
		if (PlayerPrefs.GetInt("unlocklevels") < level - 1)
		{
			return;
		}
		Constants.currentlevel = level;
		Constants.scenetoload = 1;
		UIManager.InstantitatePrefab("Loading");
		UIManager.SceneToLoad();
	}
}
