// Stand-in for the Unity engine's smaller namespaces, beside Unity.cs.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Host.next = sceneBuildIndex;
		public static void LoadScene(string sceneName) => Host.next = Host.scenes.Keys.FirstOrDefault(i => Host.scenes[i].name == sceneName, -1);
		/// <summary>
		/// The index is ignored here and the current scene's name is always returned, whereas Unity
		/// returns the loaded scene at that index.
		/// </summary>
		public static Scene GetSceneAt(int index) => new Scene { name = Host.sceneName };
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}
