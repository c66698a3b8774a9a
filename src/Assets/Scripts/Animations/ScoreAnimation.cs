/*
 * Shows a floating "+score" copy of a score label that bounces in shrinking hops before the label
 * itself takes the new score. AnimateScore clones this object and fades the clone to
 * startingAlpha. A self-calling callback then chains LeanTween moves, each lower and shorter than
 * the last. When the hops run out, it writes the score into the original label and plays scale,
 * shake and colour tweens on the clone, which is destroyed when the scaling ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TOT.Animations
{
	[RequireComponent(typeof(Text))]
	public class ScoreAnimation : MonoBehaviour
	{
		public float bounceTime;
		public float opacityTime;
		public float dampingTime;

		public float scalingTime;
		public float startingAlpha;
		public float endingAlpha;
		public float colorLerpTime;
		public int numberOfCycles;

		public Color textColor;
		public Vector3 targetHeight;
		public Vector3 bounceStep;
		public Vector3 scaleWhenUpdated;

		/// <summary>
		/// Every tuning field is overwritten here, so Inspector values are lost, and AnimateScore
		/// needs Start to have run first.
		/// </summary>
		public  void Start()
		{
			bounceTime = 0.2f;
			dampingTime = 0.03f;

			scalingTime = 0.371f;
			startingAlpha = 0.4f;

			numberOfCycles = 1;

			endingAlpha = 1f;
			// With scalingTime at 0.371, the fade-in and colour lerp last 0.629 seconds.
			colorLerpTime = 1f - scalingTime;
			opacityTime = bounceTime;

			scaleWhenUpdated = new Vector2(2.5f, 2.9f);

			targetHeight = new Vector3(0, 100, 0);
			bounceStep = new Vector3(0, -50, 0);

			textColor = Color.yellow;

			//renders score above Grid
			Text textContainer = GetComponent<Text>();
			textContainer.material.renderQueue = 1000000;

		}

		/// <summary>
		/// Updating score with given score value
		/// </summary>
		/// <param name="score">Score.</param>
		private void UpdateScore(int score)
		{
			Text textContainer = GetComponent<Text>();
			//renders score above Grid
			textContainer.material.renderQueue = 1000000;

			textContainer.text = score.ToString();
		}

		/// <summary>
		/// Animating the score
		/// </summary>
		/// <param name="score">Score.</param>
		public void AnimateScore(int score)
		{
			// With the defaults this is |floor(100 / -50)| = 2, so two hops run before the final
			// stage.
			float animationFrame = Mathf.Abs(Mathf.Floor(targetHeight.y / bounceStep.y));

			// The clone floats and animates while the original label stays put and later receives
			// the score.
			GameObject textClone = Instantiate(this.gameObject);
			Text textObj = textClone.GetComponent<Text>();

			//Positioning text on the same container as current
			textObj.rectTransform.SetParent(GetComponent<Text>().rectTransform.parent, false);

			textObj.text = "+" + score;

			Vector3 endPos = textObj.transform.localPosition + targetHeight;

			float opacityAnimationTime = opacityTime;
			float bounceClock = bounceTime;

			// Starting opacity adjusting
			var animTime = (1 + opacityAnimationTime) * animationFrame;
			// Updating the opacity time based on real animation time
			animTime -= (1 + dampingTime) * animationFrame;

			// It is declared before assignment so the lambda can call itself from its own
			// completion callback.
			System.Action animateVerticalPosition = null;

			textObj.color = textColor;
			LeanTween.textAlpha(textObj.rectTransform, startingAlpha, animTime).setLoopOnce();

			animateVerticalPosition = () =>
			{
				// The counter drops before the test: from 2 it gives 1, then 0, and then -1, which
				// selects the final stage.
				if ((animationFrame -= 1) < 0)
				{
					UpdateScore(score);

					Color tmpColor = GetComponent<Text>().color;

					LeanTween.textAlpha(textObj.rectTransform, endingAlpha, colorLerpTime).setLoopOnce();
					LeanTween.scale(textObj.rectTransform, scaleWhenUpdated, scalingTime).setEase(LeanTweenType.easeInOutCirc).setLoopPingPong().setRepeat(2 * numberOfCycles).setOnComplete(() =>
					{
						Destroy(textClone);
					});
					LeanTween.rotateAround(textObj.rectTransform, Vector2.one, 60.0f, 2.0f * scalingTime).setEase(LeanTweenType.easeShake).setLoopPingPong().setRepeat(2);

					// After scalingTime, the clone lerps to the original label's colour.
					LeanTween.textColor(textObj.rectTransform, tmpColor, colorLerpTime).setDelay(scalingTime).setLoopOnce();

				}
				else
				{
					// On each hop, the clone goes up to endPos and back, then the target drops by
					// 50 and the duration by dampingTime (0.2, then 0.17).
					LeanTween.moveLocal(textObj.gameObject, endPos, bounceClock).setEase(LeanTweenType.easeOutCirc).setLoopPingPong().setRepeat(2 * numberOfCycles).setOnComplete(() =>
					{
						endPos += bounceStep;
						bounceClock -= dampingTime;
						animateVerticalPosition();
						;
					});
				}
			};

			animateVerticalPosition();
		}
	}
}
