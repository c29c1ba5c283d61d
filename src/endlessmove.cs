/*
 * Moves this object forward each frame at speed units per second. When it enters a patch's trigger
 * zone, that patch jumps ahead so the track never ends.
 */
using UnityEngine;

public class endlessmove : MonoBehaviour {

	public int speed;
	public GameObject patch1;
	public GameObject patch2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("trigger1"))
		{
			// Pushes the patch 135 units along world z; for example, from z 0 to z 135.
			patch1.transform.position = new Vector3(patch1.transform.position.x,patch1.transform.position.y, patch1.transform.position.z+135);
		}

		if (other.gameObject.CompareTag ("trigger2"))
		{
			patch2.transform.position = new Vector3(patch2.transform.position.x,patch2.transform.position.y, patch2.transform.position.z+135);
		}
	}

}
