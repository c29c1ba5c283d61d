/*
 * Holds an object's spline movement paused at its start until the player presses Up Arrow, and
 * shows an info box on screen while that movement is not playing.
 */
using UnityEngine;
using DG.Tweening;

public class CameraInputDemo : MonoBehaviour
{
    public string infoText = "Welcome to this customized input example";

    private SWS.splineMove myMove;

    void Start()
    {
        myMove = gameObject.GetComponent<SWS.splineMove>();

        myMove.StartMove();
        myMove.Pause(0);
    }

    private void Update()
    {
        // Input counts only while a tween exists and is stopped, so Up Arrow resumes paused
        // movement and does nothing mid-move.
        if (myMove.tween == null || myMove.tween.IsPlaying())
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            myMove.Resume();
        }
    }

    private void OnGUI()
    {
        if (myMove.tween != null && myMove.tween.IsPlaying())
        {
            return;
        }

        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
        Rect namePlateRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(namePlateRect, infoText);
    }

    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
