/*
 * Creates an instance of the menuUI prefab when this object awakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneLoader : MonoBehaviour
{
    public GameObject menuUI;
    GameObject m_Go;

    void Awake()
    {
		if (m_Go == null)
		{   
		    m_Go = Instantiate(menuUI);
		}
    }   
}
