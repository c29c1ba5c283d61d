/*
 * Static values shared by other scripts across scenes, such as the current level, car, respawn
 * pose and lives.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public  static int reward = 300;
	public static int currentlevel;

	public static int scenetoload;
	public static int currentcar;
	public static bool respawntriggered;
	public static int Levellife;
	public static bool oncefall;
	public static Vector3 respawnpos;
	public static Vector3 respawnrot;
}
