/*
 * Decides the level outcome from the player vehicle's contacts. Reaching a Parking trigger freezes
 * the car and shows the clear menu, while falling into water or stalling against a non-Ground
 * object shows the fail menu. Constants.oncefall is shared state that Start resets and each fail
 * path sets, so only one fail path fires per level. Respawn triggers record a respawn position and
 * rotation in Constants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    public string LevelClearMenu;
    public string LevelFailMenu;
    
    bool onceparking;
    
    public AudioSource splashsound;
    public GameObject watersplash;
    RCC_CarControllerV3 player;
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        onceparking = false;
        
        Constants.oncefall = false;
        rb = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag != "Ground")
        {
            if (!Constants.oncefall)
            {
                // This runs every physics step while contact lasts, so the fail menu appears once
                // the car nearly stops against anything not tagged Ground.
                if (rb.velocity.magnitude < 1)
                {
                    // Skips spawning when a fail menu already exists.
                    if (FindObjectOfType<LevelFailMenu>() == null)
                    {
                        StartCoroutine(UIManager.Instance.InstantitatePrefabWithDelay(1, LevelFailMenu));
                    }
                    Constants.oncefall = true;
                }
                
            }
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Parking" && onceparking == false)
        {
            onceparking = true;
            StartCoroutine("stopcar");
            UIManager.Instance.DisableHudmenu();
            StartCoroutine(UIManager.Instance.InstantitatePrefabWithDelay(1, LevelClearMenu));
            AdsCallerManager.Instance.IntestritialAdCall();
        }
        if (other.gameObject.CompareTag("water") && !Constants.oncefall)
        {
            Constants.oncefall = true;

            RCC_Camera.instance.RemoveTarget();
            Instantiate(watersplash, transform.position, Quaternion.identity);
            if (!splashsound.isPlaying)
            {
                splashsound.Play();
            }
            UIManager.Instance.DisableHudmenu();
            StartCoroutine(UIManager.Instance.InstantitatePrefabWithDelay(1, LevelFailMenu));
            AdsCallerManager.Instance.IntestritialAdCall();

        }
        if (other.gameObject.CompareTag("respawnpos")){
            Constants.respawntriggered = true;
            Constants.respawnpos= other.transform.position;
            Constants.respawnrot = other.transform.localEulerAngles;
            // Marks the checkpoint by coloring the first material of a mesh two children deep.
            other.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().materials[0].color=Color.green;
        }
    }
    IEnumerator stopcar()
    {
        // The realtime wait is unaffected by Time.timeScale; after half a second the rigidbody
        // turns kinematic, holding the car in place.
        yield return new WaitForSecondsRealtime(0.5f);
        rb.isKinematic = true;
    }
    
}
