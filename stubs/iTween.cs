// Stand-in for iTween: MoveBy and RotateBy add a component that moves or turns its object by the
// amounts under "x", "y" and "z" over "time" seconds, eased and looped as the hash says.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo }
	public enum LoopType { none, loop, pingPong }

	Vector3 start, amount;
	float time, elapsed;
	bool rotate;
	EaseType ease;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args) => Add(target, args, false);
	public static void RotateBy(GameObject target, Hashtable args) => Add(target, args, true);

	static void Add(GameObject target, Hashtable args, bool rotate)
	{
		var it = target.AddComponent<iTween>();
		it.rotate = rotate;
		// RotateBy counts whole turns.
		it.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z")) * (rotate ? 360 : 1);
		it.start = rotate ? target.transform.localEulerAngles : target.transform.position;
		it.time = args.ContainsKey("time") ? Get(args, "time") : 1;
		it.elapsed = -Math.Max(0, Get(args, "delay"));
		it.ease = Enum.Parse<EaseType>($"{args["easeType"] ?? "linear"}", true);
		it.loop = Enum.Parse<LoopType>($"{args["loopType"] ?? "none"}", true);
	}

	static float Get(Hashtable args, string key) => Convert.ToSingle(args[key] ?? 0);

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = Math.Max(0, elapsed / time);
		p = loop == LoopType.loop ? p % 1 : loop == LoopType.pingPong ? 1 - Math.Abs(p % 2 - 1) : Math.Min(p, 1);
		if (ease == EaseType.easeInOutExpo && p > 0 && p < 1)
		{
			p = p < 0.5f ? MathF.Pow(2, 20 * p - 10) / 2 : 1 - MathF.Pow(2, 10 - 20 * p) / 2;
		}
		var v = start + amount * p;
		if (rotate)
		{
			transform.localEulerAngles = v;
		}
		else
		{
			transform.position = v;
		}
	}
}
