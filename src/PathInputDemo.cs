/*
 * Lets the arrow keys scrub an object back and forth along its paused spline tween by setting the
 * tween's position directly, and drives the animator's Speed parameter from that movement.
 */
using UnityEngine;

public class PathInputDemo : MonoBehaviour
{
    public float progress;
    public float speedMultiplier = 10f;

    private SWS.splineMove move;
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        move = GetComponent<SWS.splineMove>();

        move.StartMove();
        move.Pause(0);

        progress = 0f;
    }
   

    void Update()
    {
        // speedMultiplier acts as a percentage: at the default 10, realspeedmul is 0.1, so holding
        // a key moves progress by 10 × 0.1 = 1 second of tween time per real second, clamped to
        // 0..Duration().
        float realspeedmul = speedMultiplier / 100;
        float tweenDuration = move.tween.Duration();

        if (Input.GetKey("right"))
        {
            progress += Time.deltaTime * 10f * realspeedmul;
            progress = Mathf.Clamp(progress, 0f, tweenDuration);
            move.tween.fullPosition = progress;
            
        }
        if (Input.GetKey("left"))
        {
            progress -= Time.deltaTime * 10f * realspeedmul;
            progress = Mathf.Clamp(progress, 0f, tweenDuration);
            move.tween.fullPosition = progress;
            
        }
        if (Input.GetKey("right") || Input.GetKey("left"))
        {
            // Speed stays 0 at either end of the path, so the animation stops while a held key
            // cannot move any further.
            if (progress != 0f && progress != tweenDuration)
            {
                animator.SetFloat("Speed", move.speed);
            }
            else
            {
                animator.SetFloat("Speed", 0f);
            }
        }
        else
        {
            animator.SetFloat("Speed", 0f);
        }
    }
      
    void LateUpdate()
    {
        if (Input.GetKey("left"))
        {
            //rotate object since he will now walk "inverted"
            Vector3 rot = transform.localEulerAngles;
            rot.y += 180f;
            transform.localEulerAngles = rot;
        }
    }
}
