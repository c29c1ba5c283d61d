// The host: it plays the engine's part, on the stand-in of stubs/. It builds the scenes, runs the
// frames at 60 a second and turns the commands it reads into clicks, keys and contacts.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Play
{
	/// <summary>
	/// One fixed frame length, so every Wait turns seconds into a whole number of these frames.
	/// </summary>
	const float Step = 1 / 60f;

	public static void Main()
	{
		Begin();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Begin()
	{
		Host.Reset();
		Scenes.Register();
		// Host.Frame builds whatever scene Host.next names before running scripts, so after Begin
		// the Menu objects exist and have had Awake, Start and Update once.
		SceneManager.LoadScene(0);
		Host.Frame(Step);
	}

	public static void Run(string line)
	{
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length > 0)
		{
			Console.WriteLine("> " + line);
		}
		// Blank lines and lines whose first word starts with # do nothing, but a # line has
		// already been echoed.
		if (a.Length == 0 || a[0].StartsWith("#"))
		{
			return;
		}
		switch (a[0])
		{
			case "click": Click(a[1], a.ElementAtOrDefault(2)); break;
			// Host.Key marks a key as newly down only when it was not already held, so GetKeyDown
			// is true in the first frame only. For example, "key up 0.5" holds "up" for 30 frames.
			case "key": Host.Key(a[1], true); Wait(a.Length > 2 ? float.Parse(a[2]) : Step); Host.Key(a[1], false); break;
			// The click lasts one frame because Frame clears Input.click at its end.
			case "mouse": Host.Click(new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0)); Wait(Step); break;
			case "touch": Touch(Find(a[1]), Find(a[2])); break;
			case "wait": Wait(float.Parse(a[1])); break;
			case "load": Load(a[1]); break;
			case "show": Show(a.ElementAtOrDefault(1)); break;
			default: Console.WriteLine("unknown command: " + a[0]); break;
		}
	}

	public static void Wait(float seconds)
	{
		// The frame count is seconds / Step rounded, with a minimum of one. So 0.5 gives 30 frames
		// and 0 still gives 1, and the loop stops early once Application.Quit sets Host.quit.
		for (int i = 0; i < Math.Max(1, MathF.Round(seconds / Step)) && !Host.quit; i++)
		{
			Host.Frame(Step);
		}
	}

	static GameObject Find(string name)
	{
		// When names are duplicated, the earliest created active object wins.
		var g = Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (g == null)
		{
			Console.WriteLine("no active object " + name);
		}
		return g;
	}

	static void Click(string method, string arg)
	{
		// Searches active objects in creation order, and their components in the order they were
		// added, for the first that has a public method of that name.
		var (c, m) = Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
			.Select(c => (c, c.GetType().GetMethod(method))).FirstOrDefault(x => x.Item2 != null);
		if (m == null)
		{
			Console.WriteLine("no active component has " + method);
			return;
		}
		// A PointerEventData parameter gets a new empty event, and any other parameter is
		// converted from the single text argument. So "click SelectLevel 3" passes the int 3.
		var args = m.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData) ? new PointerEventData() : Convert.ChangeType(arg, p.ParameterType));
		// DoNotWrapExceptions lets the game method's own exception surface instead of a
		// TargetInvocationException.
		m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args.ToArray(), null);
		Wait(Step);
	}

	static void Touch(GameObject a, GameObject b)
	{
		if (a != null && b != null)
		{
			Host.Touch(a, b);
			Wait(Step);
		}
	}

	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		if (Host.next < 0)
		{
			Console.WriteLine("no scene " + scene);
			return;
		}
		Wait(Step);
	}

	static void Show(string name)
	{
		if (name != null)
		{
			foreach (var c in Find(name)?.GetComponents<Component>() ?? new Component[0])
			{
				Console.WriteLine($"  {c.GetType().Name}: {Fields(c)}");
			}
			return;
		}
		Console.WriteLine($"scene {SceneManager.GetSceneAt(0).name}, time scale {Time.timeScale}, listener volume {AudioListener.volume}, quality {QualitySettings.GetQualityLevel()}, skybox {RenderSettings.skybox?.name}");
		Console.WriteLine("prefs: " + string.Join(", ", Host.prefs.Select(p => $"{p.Key}={p.Value}")));
		Host.drawn.ForEach(d => Console.WriteLine("GUI " + d));
		Host.objects.Where(g => g.transform.parent == null).ToList().ForEach(g => Tree(g.transform, "  "));
	}

	static void Tree(Transform t, string indent)
	{
		// An object switched off itself is skipped together with its whole subtree.
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		// Default values print nothing: a zero position, zero angles and the Untagged tag. The
		// listed components are those from any namespace starting with UnityEngine, except
		// Transform, plus RCC_Camera.
		var parts = new[]
		{
			t.position == default ? null : "at " + t.position,
			t.localEulerAngles == default ? null : "angles " + t.localEulerAngles,
			t.gameObject.tag == "Untagged" ? null : "tag " + t.gameObject.tag,
		}.Concat(t.gameObject.GetComponents<Component>().Where(c => c.GetType().Namespace?.StartsWith("UnityEngine") == true && !(c is Transform) || c is RCC_Camera).Select(c => $"{c.GetType().Name} {Fields(c)}"));
		Console.WriteLine(indent + t.gameObject.name + string.Concat(parts.Where(p => p != null).Select(p => "; " + p)));
		for (int i = 0; i < t.childCount; i++)
		{
			Tree(t.GetChild(i), indent + "  ");
		}
	}

	/// <summary>
	/// Takes public fields declared on Component subclasses, which leaves out name and gameObject.
	/// Collections other than strings print as a bracketed list.
	/// </summary>
	static string Fields(Component c) => string.Join(" ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.IsSubclassOf(typeof(Component)))
		.Select(f => f.Name + "=" + (f.GetValue(c) is IEnumerable e && !(e is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : f.GetValue(c))));
}
