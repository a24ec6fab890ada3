using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PaintOff;

public class LevelPiecePages : MonoBehaviour {
	// Constant definitions
	const int mMessageWidth = 200;
	const int mMessageHeight = 64;
	const float mAngleRange = 25.0f; // amount of degrees substended between the 4 compass directions
	const float mMinVelocity = 1500.0f;
	// Configured in the scene
	public   GameObject backPage_ ;
	public   GameObject forwardPage_ ;
	public   Button backButton_ ;
	public   Button forwardButton_ ;

	// Swipe axes
	readonly Vector2 mXAxis = new Vector2 (1.0f, 0.0f);
	readonly Vector2 mYAxis = new Vector2 (0.0f, 1.0f);

	// Settings params
	private float mMinSwipeDist  = Constants.width * 0.1f; // distance that needs traveling for the gesture to be recognized as a swipe
	private float bounds_; // used to place pages after changing pages


	private int maxPages_; // defines the total available pages (page numbers go from 0..maxPages_)
	private int currentPage_; // current page shown by pieces grid

	// Swipe config
	private Vector2 mStartPosition;
	private float mSwipeStartTime;

	// Use this for initialization
	void Awake () {
		currentPage_ = 0;
	}

	// Set infos
	public void SetPagesPosition (float _screenSize, int _maxPages){
		this.maxPages_ = _maxPages;
		bounds_ = _screenSize / 2f;
		// Configure the back/forward buttons
		var _backPosition = new Vector3(-bounds_, 0, -2f);
		var _forwardPosition = new Vector3(bounds_, 0, -2f);

		backPage_.transform.position = _backPosition;
		forwardPage_.transform.position = _forwardPosition;

		SetButtonsPositions ();
		// No changes possible
		if (this.maxPages_ < 2) {
			SetStateButtons(false);
		}
	}

	// Changes the state
	public void SetStateButtons (bool _isEnabled){
		backButton_.interactable = _isEnabled;
		forwardButton_.interactable = _isEnabled;
	}

	// Moves the page
	public void MovePage (bool _toForward){
		// Update current page
		currentPage_ = currentPage_ + (_toForward ? 1 : -1);
		SetButtonsPositions ();
		SetStateButtons (false);
		ListenersHolder.Notify ("changePiecesPage", currentPage_);
	}

	private void SetButtonsPositions (){
		var _hasBack = currentPage_ > 0;
		var _hasForward = currentPage_ < maxPages_ - 1;
		backPage_.transform.DOMoveX (-bounds_ + (_hasBack ? 0 : -1), 0.5f, false);
		forwardPage_.transform.DOMoveX (bounds_ + (_hasForward ? 0 : 1), 0.5f, false);
	}

	// Change to forward page
	public void MovePageForward () {
		if (currentPage_ < maxPages_ - 1 && GameConstants.gameState_ == GameConstants.GameState.IDLE) {
			AudioController.Instance.PlaySFX ("Swipe");
			MovePage(true);
		}
	}

	// Change to backward page
	public void MovePageBackwards () {
		if (currentPage_ > 0 && GameConstants.gameState_ == GameConstants.GameState.IDLE) {
			AudioController.Instance.PlaySFX ("Swipe");
			MovePage(false);
		}
	}

	// Update is called once per frame
	void Update () {
		// Mouse down
		if (Input.GetMouseButtonDown (0)) {
			mStartPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			mSwipeStartTime = Time.time;
		}

		if (Input.GetMouseButtonUp (0)) {
			float deltaTime = Time.time - mSwipeStartTime;
			Vector2 endPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			Vector2 swipeVector = endPos - mStartPosition;
			float velocity = swipeVector.magnitude / deltaTime;

			// if the swipe is long enough, fast enough, and in the right direction, it's a swipe
			if (velocity > mMinVelocity && swipeVector.magnitude > mMinSwipeDist) {
				swipeVector.Normalize ();

				float angleOfSwipe = Vector2.Dot (swipeVector, mXAxis);
				angleOfSwipe = Mathf.Acos (angleOfSwipe) * Mathf.Rad2Deg;

				// Back
				if (angleOfSwipe < mAngleRange) {
					if (backButton_.interactable) {
						Debug.Log ("Back");
						MovePageBackwards ();
					}
				// Forward
				} else if ((180.0f - angleOfSwipe) < mAngleRange) {
					if (forwardButton_.interactable) {
						MovePageForward ();
						Debug.Log ("Back2");
					}
				}
			}
		}
	}
}
