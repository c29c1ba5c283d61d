// Stand-in for the car controller package: plain, it drives no car and its camera only holds a target.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
}

public class RCC_Camera : MonoBehaviour
{
	public static RCC_Camera instance;
	public GameObject target;

	void Awake() => instance = this;
	public void SetTarget(GameObject player) => target = player;
	public void RemoveTarget() => target = null;
}
