using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides a panel vertically: PlayForward moves its anchoredPosition.y from hiddenY to shownY over
/// duration seconds of game time, and ReverseTweenY moves it back.
/// </summary>
public class TweenY : MonoBehaviour {

	public float hiddenY;
	public float shownY;
	public float duration = 0.5f;

	public void PlayForward () {
		MoveTo (shownY);
	}

	public void ReverseTweenY () {
		MoveTo (hiddenY);
	}

	void MoveTo (float y) {
		RectTransform rect = GetComponent<RectTransform> ();
		rect.DOAnchorPos (new Vector2 (rect.anchoredPosition.x, y), duration, false);
	}
}
