// Stand-in for the game engine, not the engine itself: the two UI components that the scripts under
// src/ use.
using System;

namespace UnityEngine.UI
{
	// The fill keeps to 0..1, as in the engine.
	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
	}

	public class Text : Behaviour { public string text = ""; }
}

// Only so that the scripts' `using UnityEngine.SceneManagement;` resolves: they call nothing in it.
namespace UnityEngine.SceneManagement
{
	static class SceneManager { }
}
