/*
 * Rotates the object to the X angle rotation over duration, repeating endlessly at linear pace.
 */
using UnityEngine;
using DG.Tweening;

public class RotationHelper : MonoBehaviour
{
    public float duration;
    public int rotation;

    void Start ()
    {
        transform.DORotate(new Vector3(rotation, 0f, 0f), duration).SetLoops(-1).SetEase(Ease.Linear);
    }
}
