/*
 * Fades a full-screen GUITexture between two colours and raises an event when each fade ends.
 * StartIn paints the texture with fadeOutColor, shows it and stretches it over the screen. Update
 * then calls StartScene each frame, which lerps toward fadeInColor. StartOut starts from
 * fadeInColor, and Update calls EndScene, which lerps toward fadeOutColor. StartIn and StartOut
 * each clear the other flag, so only one fade runs at a time; if both flags were set, the fade-in
 * would win.
 */
using UnityEngine;

namespace TOT.Effects
{
	[RequireComponent(typeof(GUITexture))]
	public class FadeInOut : MonoBehaviour
	{
		private bool
			_startedIn;

		private bool
			_startedOut;

		public float
			fadeInSpeed = 1.5f;

		public float
			fadeOutSpeed = 1.5f;

		public Color
			fadeOutColor = Color.black;

		public Color
			fadeInColor = Color.black;

		public event OnFadeOut
			OnFadeOut;

		public event OnFadeIn
			OnFadeIn;

		public void StartIn()
		{
			_startedIn = true;
			_startedOut = false;
			GetComponent<GUITexture>().color = fadeOutColor;
			GetComponent<GUITexture>().enabled = true;
			GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		}

		public void StartOut()
		{
			_startedIn = false;
			_startedOut = true;
			GetComponent<GUITexture>().color = fadeInColor;
		}

		private void Update()
		{
			if (_startedIn)
			{
				StartScene();
			}
			else if (_startedOut)
			{
				EndScene();
			}
		}

		private void EndScene()
		{
			GetComponent<GUITexture>().enabled = true;
			FadeOut();
			// Lerp with a per-frame fraction only closes part of the gap each frame, so the fade
			// ends within 0.05 alpha of the target. For example, a speed of 1.5 at 1/60 s closes
			// 2.5% of the gap per frame.
			if (GetComponent<GUITexture>().color.a >= fadeOutColor.a - 0.05f)
			{
				GetComponent<GUITexture>().color = Color.clear;
				_startedOut = false;
				var evnt = OnFadeOut;
				if (!ReferenceEquals(null, evnt))
				{
					evnt();
					// The texture is hidden only when an OnFadeOut handler exists; without one it
					// stays enabled and clear.
					GetComponent<GUITexture>().enabled = false;
				}
			}
		}

		private void FadeIn()
		{
			GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, fadeInColor, fadeInSpeed * Time.smoothDeltaTime);
		}

		private void FadeOut()
		{
			GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, fadeOutColor, fadeOutSpeed * Time.smoothDeltaTime);
		}

		private void StartScene()
		{
			FadeIn();
			// The fade-in finishes only once alpha reaches 0.01 or less, so fadeInColor's alpha
			// must let the lerp get that low.
			if (GetComponent<GUITexture>().color.a <= 0.01f)
			{
				GetComponent<GUITexture>().color = Color.clear;
				_startedIn = false;
				var evnt = OnFadeIn;
				if (!ReferenceEquals(null, evnt))
				{
					evnt.Invoke();
				}
			}
		}
	}
}
