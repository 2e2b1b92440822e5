// Stand-in for the Unity engine's UI and event system: graphics keep the fade they were asked for.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public float fadeAlpha = 1, fadeDuration;
		public Color fadeColor;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			fadeAlpha = alpha;
			fadeDuration = duration;
		}

		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			fadeColor = targetColor;
			fadeDuration = duration;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Button : Behaviour { }

	public class Toggle : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public class BaseEventData { }
}
