// Stand-in for Unity's Application: loads `<name>.scene` from the first scene's folder at the end of the frame.
namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get { return Hosting.Engine.SceneIndex(Hosting.Engine.CurrentScene); } }

		public static void LoadLevel(string name)
		{
			Hosting.Engine.AskScene(name);
		}

		public static void LoadLevel(int index)
		{
			Hosting.Engine.AskScene(Hosting.Engine.SceneName(index));
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit()");
			Hosting.Engine.QuitAsked = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL(" + url + ")");
		}
	}
}
