/*
 * Splits a level's colors into pages of buckets, one LevelBucketGroup per page laid side by side.
 * The whole grid slides horizontally to change page. Every page change first tells all groups the
 * new page, which disables their colliders, then re-enables the right ones after 0.6 s, once the
 * 0.75 s slide is mostly done. Index 0 of the color list never gets a bucket; buckets hold colors
 * 1 onward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LevelBucketGrid : MonoBehaviour {
	
	public GameObject groupPrefab_;

	private int totalColors_;
	private int currentPage_;
	private int totalPages_;
	private int colorsPerPage_;
	private float screenSize_;

	private List<LevelBucketGroup> listGroups_;

	void Awake(){
		this.listGroups_ = new List<LevelBucketGroup>();
	}

	public int SetLevelColors(List<Color> _colorTypes, float _screenSize){
		this.SetPagesConfig(_colorTypes.Count - 1);
		this.CreateColors(_colorTypes, _screenSize);
		
		this.currentPage_ = 0;
		return this.totalPages_;
	}

	public void MovePageForward(){
		if(this.currentPage_ < this.totalPages_ - 1){
			this.currentPage_++;
			this.MovePage(this.currentPage_);
		}
	}

	public void MovePageBackward(){
		if(this.currentPage_ > 0){
			this.currentPage_--;
			this.MovePage(this.currentPage_);
		}
	}

	public void MovePage(int _pageNumber){

		foreach(LevelBucketGroup iGroup in this.listGroups_){
			iGroup.WillChangePage(_pageNumber);
		}

		float newX = this.screenSize_ * (_pageNumber) * -1;
		this.transform.DOMoveX(newX, 0.75f).SetEase(Ease.OutExpo);
		StartCoroutine(ChangeComplete());

	}

	private IEnumerator ChangeComplete(){
		
		yield return new WaitForSeconds(0.6f);
		
		foreach(LevelBucketGroup iGroup in this.listGroups_){
			iGroup.FinishedChangePage();
		}
	}



	private void SetPagesConfig(int _totalColors){
		float bucketSize = Constants.height * 0.12f * 1.1f;
		// Fits as many buckets of 13.2% of the height as the width allows after one bucket of
		// margin. Width 800 and height 1000 give floor(668 / 132) = 5 per page.
		int maxColors = (int) Mathf.Floor((Constants.width - bucketSize) / bucketSize);
		this.totalColors_ = _totalColors;
		this.colorsPerPage_ = maxColors;
		// There is at least one page even with no colors. For example, 7 colors at 5 per page give
		// 2 pages.
		this.totalPages_ = (int)Mathf.Max(Mathf.Ceil((float)_totalColors / (float)this.colorsPerPage_), 1);
	}

	public void CreateColors(List<Color> _colorTypes, float _screenSize){

		float originalSize = _screenSize;
		// Padding is the bucket spacing of a full page. Pages sit one padding closer than a screen
		// width apart, and MovePage steps by this reduced width.
		float padd = originalSize / (this.colorsPerPage_ + 1);
		float newSize = _screenSize - padd;
		this.screenSize_ = newSize;

		for(int page = 0; page < this.totalPages_; page++){
			int firstInList = page * this.colorsPerPage_;
			// The last page may be short: with 7 colors and 5 per page, page 1 gets only elements
			// 6 and 7.
			int elementCount = Mathf.Min(this.totalColors_ - firstInList, this.colorsPerPage_);
			List<ColorValue> inPageColors = new List<ColorValue>();

			for(int element = firstInList + 1; element < firstInList + 1 + elementCount; element++){
				inPageColors.Add( new ColorValue(_colorTypes[element], element));
			}

			float xPos = newSize * page;
			Vector3 holderPosition = new Vector3{
				x = xPos,
				y = 0f,
				z = 0f
			};
			GameObject holder = Instantiate (this.groupPrefab_, holderPosition, Quaternion.identity) as GameObject;
			holder.transform.SetParent(this.transform, false);
			LevelBucketGroup lbg = holder.GetComponent<LevelBucketGroup>();
			lbg.CreateBuckets(inPageColors, _screenSize, page, padd);
			this.listGroups_.Add(lbg);
		}

		foreach(LevelBucketGroup iGroup in this.listGroups_){
			iGroup.WillChangePage(0);
			iGroup.FinishedChangePage();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
