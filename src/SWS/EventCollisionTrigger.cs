/*
 * Relays trigger entries and collision starts to one UnityEvent, each switchable by its own flag.
 * ApplyForce pushes away rigidbodies within 5 units of this object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;
using SWS;

namespace SWS
{
    public class EventCollisionTrigger : MonoBehaviour
    {
        public UnityEvent myEvent;
        public bool onTrigger = true;
        public bool onCollision = true;

        private void OnTriggerEnter(Collider other)
        {
            if (!onTrigger) { return; }
            myEvent.Invoke();
        }

        private void OnCollisionEnter(Collision other)
        {
            if (!onCollision) { return; }
            myEvent.Invoke();
        }

        //example for SendHandling method usage
        public void ApplyForce(int power)
        {
            Vector3 pos = transform.position;
            float blastRadius = 5;

            //get all nearby colliders
            Collider[] hitColliders = Physics.OverlapSphere(pos, blastRadius);

            //disable/enable NavAgent and navMove component
            //add explosion force to hit rigidbodies
            foreach (Collider hit in hitColliders)
            {
                navMove move = hit.GetComponent<navMove>();
                if (move != null)
                {
                    // Path-following agents are stopped and lose their NavMeshAgent and trigger
                    // status first, leaving their collider solid for the physics push.
                    move.Stop();
                    hit.GetComponent<NavMeshAgent>().enabled = false;
                    hit.isTrigger = false;
                }

                Rigidbody rb = hit.GetComponent<Rigidbody>();
                if(rb != null)
                {
                    // The force fades with distance up to the 5-unit radius, and an upwards
                    // modifier of 100 tilts it strongly upward.
                    rb.AddExplosionForce(power, pos, blastRadius, 100); //we use power as input
                }
            }
        }
    }
}
