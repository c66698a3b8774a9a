/*
 * Sweeps a smoke effect across the grid's active row and then loops a trail around that row.
 * OnEnable subscribes MoveToRow to the grid's row-activation event. MoveToRow masks every card,
 * tweens this object out and back, and fades the card covers to white. Its completion handler
 * unmasks the cards, restores the position, starts the trail and calls the caller's callback.
 * StartTrailing builds a closed spline around the row's card covers. Update reruns it whenever the
 * camera aspect changes, so the path follows the new layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TOT.Effects
{
	public class SmokeScreen : MonoBehaviour
	{
		public Material maskMaterial;
		public Transform trail;
		float lastAr;
		public float duration;
		/// <summary>
		/// Holds the looping trail tween so it can be cancelled before a new one replaces it.
		/// </summary>
		private LTDescr _trailTween;

		// Use this for initialization
		void Start ()
		{
			lastAr = Camera.current.aspect;

		}

		void OnEnable ()
		{
			_grid = FindObjectOfType<Grid> ();
			_grid.OnRowActivated += MoveToRow;
		}

		public void cancelTween ()
		{
			_trailTween.cancel ();
			// Stopping the tween leaves the trail where it was, so it is moved explicitly to (-50,
			// 0).
			trail.position = new Vector2 (-50, 0);

		}

		public void MoveToRow (System.Action clb)
		{
			_cards = _grid.GetCardsInRow (_grid.ActiveRow);
			Vector3 prevPosition = transform.position;
			// First throws on an empty row. All covers fade from the first card's colour, not from
			// their own colours.
			ICard _firstCard = _cards.Cast<ICard> ().First ();
			Color fromColor = _firstCard.Cover.Image.color;

			foreach (ICard icard in _cards) {
				icard.IsAnimating = false;
				ICard card = icard;
				var m = card.Mask;
				m.GameObject.SetActive (true);
				m.Image.material = maskMaterial;

				m.Transform.FindChild ("Glow").GetComponent<Image> ().enabled = false;
			}

			LTDescr tweener = LeanTween.moveLocalX (gameObject, 6.0f, duration)
				.setEase (LeanTweenType.easeInOutCirc)
				.setRepeat (1)
				.setOnComplete (() => {

				foreach (ICard icard in _cards) {
					icard.IsAnimating = false;
					ICard card = icard;
					var m = card.Mask;
					m.GameObject.SetActive (false);
					m.Image.material = m.Image.defaultMaterial;
					m.Transform.FindChild ("Glow").GetComponent<Image> ().enabled = true;
				}
				transform.position = prevPosition;
				StartCoroutine (StartTrailing ());
				clb ();
			});

			tweener.setOnUpdate ((float param) => {

				// The colour fraction comes from elapsed over total tween time rather than the
				// callback argument.
				float fraction = tweener.passed / tweener.time;
				foreach (ICard icard in _cards) {
					ICard card = icard;
					card.Cover.Image.color = Color.Lerp (fromColor, Color.white, fraction);
				}
			});
		}


		private IEnumerator StartTrailing ()
		{


			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			try {
				// Each card contributes its left corners, and one extra slot holds the last card's
				// right corners, hence the +1. With 3 cards, numInRow is 4 and totalCorners is 11.
				int numInRow = _cards.Cast<ICard> ().Count () + 1;
				int totalCorners = numInRow * 2 + 2 + 1;
				Vector3[] path = new Vector3[totalCorners];
				Vector3[] topCorners = new Vector3[numInRow];
				Vector3[] bottomCorners = new Vector3[numInRow];
				Vector3[] corners = new Vector3[4];
				int cnt = 0;
				foreach (ICard icard in _cards) {
					ICard card = icard;
					card.Cover.RectTransform.GetWorldCorners (corners);
					// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that
					// order.
					topCorners [cnt] = corners [1];
					bottomCorners [cnt] = corners [0];
					cnt++;

				}
				topCorners [cnt] = corners [2];
				bottomCorners [cnt] = corners [3];
				cnt = 0;
				while (cnt < topCorners.Length) {
					path [cnt + 1] = topCorners [cnt];
					++cnt;
				}
				cnt = 0;
				while (cnt < bottomCorners.Length) {
					// Bottom corners are added in reverse, so the path runs left to right along
					// the top and back along the bottom. With 3 cards the top fills path[1..4] and
					// the bottom fills path[5..8].
					path [cnt + topCorners.Length + 1] = bottomCorners [bottomCorners.Length - cnt - 1];
					++cnt;
				}
				// The spline needs extra end control points. Index 0 and the last two indices
				// repeat path[1], so the loop closes where it began.
				path [0] = path [1];
				path [totalCorners - 2] = path [1];
				path [totalCorners - 1] = path [totalCorners - 2];
				if (!ReferenceEquals (_trailTween, null)) {
					_trailTween.cancel ();
				}
				_trailTween = LeanTween.moveSplineLocal (trail.gameObject, path, 2.5f).setEase (LeanTweenType.linear).setOrientToPath (false).setLoopClamp ();

			} catch (Exception exc) {
				// Any failure while building the path is only logged, and the old trail keeps
				// running.
				Debug.LogError ("Nije problem ovaj errror \n"+exc.StackTrace);
			}
		}

		void Update ()
		{
			if (ReferenceEquals (null, Camera.current)) {
				return;
			}
			float ar = Camera.current.aspect;
			if (ar != lastAr) {
				lastAr = ar;
				print (ar);
				StartCoroutine (StartTrailing ());
			}
		}


		private IEnumerable _cards;
		private Grid _grid;
	}
}
