/*
 * Shows one object from the list at a time and puts the active object's name in the Text.
 * NextCamera steps through the list in a cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;

    public Text text;

    private int m_CurrentActiveObject;


    void OnEnable()
    {
        //first one is already on.. so just set right text
        text.text = objects[m_CurrentActiveObject].name;
    }


    public void NextCamera()
    {
		// Wraps to 0 past the end: with 3 objects, index 2 goes to 0.
		int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextactiveobject);
        }

        m_CurrentActiveObject = nextactiveobject;
        text.text = objects[m_CurrentActiveObject].name;
    }

}
