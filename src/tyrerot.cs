using UnityEngine;

public class tyrerot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
// Spins about local X at 100 degrees per second whatever the frame rate.
transform.Rotate(Vector3.right * 100 * Time.deltaTime);
    }
}
