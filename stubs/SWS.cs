// Stand-in for the waypoint system: splineMove moves its object along its waypoints through a
// tween, facing along the path; navMove walks its waypoints until stopped.
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public float speed = 5;
		public Vector3[] waypoints;
		public Tween tween;

		public void StartMove()
		{
			tween = gameObject.AddComponent<Tween>();
			tween.duration = Enumerable.Range(1, waypoints.Length - 1).Sum(i => (waypoints[i] - waypoints[i - 1]).magnitude) / speed;
			tween.apply = Place;
			tween.fullPosition = 0;
		}

		public void Pause(float seconds)
		{
			tween.Pause();
			if (seconds > 0)
			{
				Invoke("Resume", seconds);
			}
		}

		public void Resume() => tween.Play();

		void Place(float time)
		{
			float d = time * speed;
			for (int i = 1; i < waypoints.Length; i++)
			{
				var leg = waypoints[i] - waypoints[i - 1];
				if (d <= leg.magnitude || i == waypoints.Length - 1)
				{
					transform.position = waypoints[i - 1] + leg.normalized * Math.Min(d, leg.magnitude);
					transform.localEulerAngles = new Vector3(0, MathF.Atan2(leg.x, leg.z) * 180 / MathF.PI, 0);
					return;
				}
				d -= leg.magnitude;
			}
		}
	}

	public class navMove : MonoBehaviour
	{
		public float speed = 1;
		public Vector3[] waypoints;
		int next;
		bool stopped;

		public void Stop() => stopped = true;

		/// <summary>
		/// This stub moves the transform straight toward each waypoint at speed units per second,
		/// where the SWS navMove steers the object's NavMeshAgent instead.
		/// </summary>
		void Update()
		{
			if (stopped)
			{
				return;
			}
			var way = waypoints[next] - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step)
			{
				next = (next + 1) % waypoints.Length;
				step = way.magnitude;
			}
			transform.position += way.normalized * step;
		}
	}
}
