/*
 * Shows a copy of the picked piece and moves it with the finger while the game is in the SELECT
 * state. SetSelectedParts clones the parts under this object, but SetPiece hands them to Update
 * only one frame later. Update then follows the single touch each frame. When the touch count is
 * not one, it stops following and notifies checkPiecePaint. Grow, shrink, paint and unset events
 * are registered in Awake. Unsetting scales the copy to zero, destroys it a frame later and
 * notifies afterUsedPiece.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LevelPieceSelected : MonoBehaviour {
	public BoxCollider boxCollider_;

	private LevelPiecePart levelPiecePart_ = null;
	private GameObject parts_ = null;
	private Vector3 originalScale_;
	private bool isVisible_ = false;
	private bool waitingHide_ = false;
	private bool skipUpdate_ = false;
	private bool scaled_ = false;

	private Dictionary<string, Func<object, object>> classListeners_;

	void Start() {
		parts_ = null;
		levelPiecePart_ = null;
	}

	void Update () {
		switch (GameConstants.gameState_) {
		case GameConstants.GameState.SELECT:
			if (skipUpdate_ || parts_ == null) {
				return;
			}

			if (levelPiecePart_ != null) {
                // Only z is used as given: ScreenToWorldPoint takes it as the distance from the
                // camera. x and y are always replaced by the touch before SetPosition runs.
                var position = new Vector3(-1000, 0, 8);

				if (Input.touches.Length == 1) {
					var touch = Input.touches[0];

					if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
                        position.x = (float)System.Math.Round(touch.position.x, 4);
                        position.y = GameConstants.selectedPiecePadding + (float)System.Math.Round(touch.position.y, 4);
						SetPosition(position);
					}
				} else {
					// With zero or several touches the drag ends. skipUpdate_ stops all SELECT
					// handling until the next SetSelectedParts clears it.
					skipUpdate_ = true;
					ListenersHolder.Notify("checkPiecePaint");
				}
			}

			// The copy starts inactive with its renderers disabled. The first SELECT frame after
			// SetPiece re-enables the renderers and activates the copy, once.
			if ( ! isVisible_) {
				Hide(false);
				parts_.SetActive(true);
				isVisible_ = true;
			}
			break;

		case GameConstants.GameState.DESELECT:
			if (waitingHide_) {
				waitingHide_ = false;
			}
			break;
		}
	}

	private void SetPosition(Vector3 _position) {
		var cameraPosition = Camera.main.ScreenToWorldPoint(_position);

		transform.localRotation = Quaternion.identity;
		transform.position = cameraPosition;
	}

	public System.Object SetSelectedParts(System.Object _params = null) {
		var pieceBound = (LevelPieceBound) _params;
		var preSpawningParts = pieceBound.parts_;
		
		var parts = Instantiate(preSpawningParts, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		parts.SetActive(false);
		var levelPiecePart = parts.GetComponent<LevelPiecePart>();
		
		// Set the parent transform. Lastly, so that it's not affect by the gui elements getting deactivated for a second.
		parts.transform.SetParent(transform, false);
		
		Hide(true);
		
		waitingHide_ = true;
		isVisible_ = false;
		skipUpdate_ = false;
		scaled_ = false;
		
		// The prefab's scale is the baseline that ShrinkPiece returns to and that
		// UnsetSelectedParts measures the current size against.
		originalScale_ = preSpawningParts.transform.localScale;
		StartCoroutine(SetPiece(parts, levelPiecePart));

		return null;
	}

	IEnumerator SetPiece(GameObject _parts, LevelPiecePart _levelPiecePart) {
		// Balance the timing with the overall transitions.
		yield return 0;

		parts_ = _parts;
		levelPiecePart_ = _levelPiecePart;
	}

	public System.Object UnsetSelectedParts(System.Object _params = null) {
		// The hide time scales with the current size. A copy at x scale 2 whose original is 1
		// takes 2 × pieceScaleTimeHide to shrink to zero.
		parts_.transform.DOScale(
			Vector3.zero,
			(parts_.transform.localScale.x / originalScale_.x) * Constants.pieceScaleTimeHide
		).OnComplete(()=>{
			StartCoroutine(UnsetPiece());
		});
		
		return null;
	}
	
	IEnumerator UnsetPiece() {
		// Balance the timing with the overall transitions.
		yield return 0;
		
		Destroy(parts_);
		Destroy(levelPiecePart_);
		
		parts_ = null;
		levelPiecePart_ = null;
		
		ListenersHolder.Notify("afterUsedPiece");
	}

	public System.Object GrowPiece(System.Object _params = null) {
		// scaled_ makes a repeated grow or shrink a no-op. DOKill stops the opposite tween before
		// the new one starts.
		if ( ! scaled_) {
			parts_.transform.DOKill(false);
			parts_.transform.DOScale(GameConstants.pieceScaleGrow_, Constants.pieceScaleTimeGrow).SetEase(Ease.OutBack);
			
			scaled_ = true;
		}

		return null;
	}
	
	public System.Object ShrinkPiece(System.Object _params = null) {
		if ( scaled_) {
			parts_.transform.DOKill(false);
			parts_.transform.DOScale(originalScale_, Constants.pieceScaleTimeShrink);
			
			scaled_ = false;
		}
		
		return null;
	}

	public System.Object PaintSelectedPiece(System.Object _params = null) {
		// _params must be a boxed Color, and every SpriteRenderer under the copy receives it.
		var color = (Color) _params;
		var sprites = parts_.GetComponentsInChildren<SpriteRenderer>();

		foreach (var sprite in sprites) {
			sprite.color = color;
		}

		return null;
	}

	void Awake() {
		classListeners_ = new Dictionary<string, Func<object, object>> {
			{ "setSelectedPart", SetSelectedParts },
			{ "unsetSelectedPart", UnsetSelectedParts },
			{ "pieceSelectedGrow", GrowPiece },
			{ "pieceSelectedShrink", ShrinkPiece },
			{ "paintSelectedPiece", PaintSelectedPiece }
		};
		ListenersHolder.Register(classListeners_);
	}

	public void Hide(bool isHidden) {
		var renderers = gameObject.GetComponentsInChildren<Renderer>();
		
		foreach (var renderer in renderers) {
			renderer.enabled = ! isHidden;
		}
	}

	void OnDestroy() {
		ListenersHolder.DeRegister(classListeners_);
	}
}
