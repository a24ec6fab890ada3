using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class LevelGrid : MonoBehaviour {
	public GameObject blockPrefab_ ;
	public GameObject blockHiddenPrefab_ ;
	public ParticleSystem particleSystem_ ;
	public Text text_ ;
	public CanvasGroup canvasGroup_ ;
	public CanvasGroup UICanvasGroup_ ;

	private int size_ ;
	private List<GameObject> listBlocks_ ;
	private float initialScale_ ;

	// Init
	void Awake () {
		listBlocks_ = new List<GameObject>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void StartEndAnimation (){
		var percent_ = initialScale_ / 10f;
		transform.DOScale(new Vector3(percent_,percent_,1f),Constants.finishAnimationShrinkTime)
		.SetEase(Ease.InSine)
		.OnComplete ( () => {
			transform.position = new Vector3(100f, 0f, 0f);
			particleSystem_.Emit(20);
			canvasGroup_.DOFade(1f,0.3f);
			UICanvasGroup_.interactable = false;
			UICanvasGroup_.DOFade(0f,0.3f);
		});
	}
	
	// Receive the desired grid size
	public void SetLevelBlocks (int _gridSize, Color _defaultColor){
		this.size_ = _gridSize;

		CreateBlocks (_defaultColor);
		// Resize to fit at screen
		ResizeDisplayAndSetPosition ();
	}

	// Get block values
	public bool GetBlockValues (List<int> _colorValues){
		int index_ = 0;
		foreach (GameObject goblock_ in listBlocks_) {
			var levelBlock_ = goblock_.GetComponent<LevelBlock>();
			if (levelBlock_ != null) {
				if (_colorValues [index_] != levelBlock_.GetColorValue ()) {
					return false;
				}
				index_++;
			}
		}
		return true;
	}

	// Create the blocks for the grid
	public void CreateBlocks (Color _defaultColor){
		var _offset = -(size_ / 2f) + 0.5f; // Center the grid
		for (int y = -1; y <= size_; y++) {
			for (int x = -1; x <= size_;	x++) {
				var _position = new Vector3 ();
				_position.x = _offset + x;
				_position.y = _offset + y;
				_position.z = 0;
				// Hidden limits
				if (y == -1 || y == size_ || x == -1 || x == size_) {
					var block_ = Instantiate(blockHiddenPrefab_, _position, Quaternion.identity) as GameObject;
					block_.transform.SetParent (this.transform, false);
				} else {
					// Real grid
					var block_ = Instantiate(blockPrefab_, _position, Quaternion.identity) as GameObject;
					block_.transform.SetParent (this.transform, false);
					// Configure
					var levelBlock_ = block_.GetComponent<LevelBlock>();
					levelBlock_.SetValues (x,y);
					// Set list for easy access
					listBlocks_.Add(block_);
				}
			}
		}
	}

	// Resizes the entire grid to fit the screen, considering the padding
	private void ResizeDisplayAndSetPosition () {
		float _usedSpace = Constants.width / Constants.height * 8.5f;
		float _allowedSpace = (0.58f - Constants.SmartBannerHeight () / Constants.height) * 10f;
		var _scale = (_usedSpace > _allowedSpace ? _allowedSpace : _usedSpace) / size_;
		// Rescale the local grid
		initialScale_ = _scale;
		var _localScale = new Vector3 ();
		_localScale.x = _scale;
		_localScale.y = _scale;
		_localScale.z = 1f;
		transform.localScale = _localScale;
		GameConstants.pieceScaleGrow_ = _localScale; // Scale for the growing in the block when the mouse is over it
		// Scale for the whole grid
		var _scaleGrid = 3f - 0.5f * _scale * size_;
		// Center the grid in the middle
		var _position = new Vector3(0, _scaleGrid/2f, gameObject.transform.position.z);
		gameObject.transform.position = _position;
	}
}
