using DG.Tweening;
using UnityEngine;




public class updownmover : MonoBehaviour
    {
    public float points;
    public float delayspeed;
    public string axis;
    
    // Start is called before the first frame update
    void Start()
        {
    // Ping-pongs forever by points along the named axis. delayspeed is passed as the "Time" value.
    iTween.MoveBy(gameObject, iTween.Hash(axis, points, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", -1, "Time", delayspeed));
    


    }
      
    }
