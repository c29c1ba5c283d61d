/*
 * Holds the last awakened instance statically, and disablemenuscene deactivates menuscene.
 */
using UnityEngine;

public class scenehandler : MonoBehaviour
{
	public static scenehandler Instance;
	public GameObject menuscene;

	void Awake()
	{
		Instance = this;
	}

	public void disablemenuscene()
	{
		menuscene.SetActive(false);
	}
}
