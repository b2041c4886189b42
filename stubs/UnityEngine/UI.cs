// Stand-in for the game engine, not the engine itself: the two UI components that the scripts under
// src/ use.
namespace UnityEngine.UI
{
	public class Image : Behaviour { public float fillAmount = 1; }

	public class Text : Behaviour { public string text = ""; }
}

// Only so that the scripts' `using UnityEngine.SceneManagement;` resolves: they call nothing in it.
namespace UnityEngine.SceneManagement
{
	static class SceneManager { }
}
