/*
 * Owns one page of buckets and sets their colliders for the page the grid is on. On the current
 * page all buckets are enabled. The page just before enables only its last bucket, as a backward
 * toggler, and the page just after enables only its first, as a forward toggler. Any other page
 * enables none. WillChangePage clears every collider and FinishedChangePage applies the new set,
 * so the grid calls them in that order around each slide. A short page is shifted so its edge
 * bucket lines up while it sits beside the current page.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class LevelBucketGroup : MonoBehaviour {

	public GameObject bucketPrefab_;
	
	private List<LevelBucket> bucketList_;

	private int page_;

	private bool isActivePage_;
	private bool isPageChanger_;
	private bool toForward_;

	private bool needArrange_;
	private float originalPosition_;

	private float onNotFocusPosition_;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CreateBuckets (List<ColorValue> _listColorValue, float _screenSize, int _page, float _defaultPadding){
		this.page_ = _page;
		this.bucketList_ = new List<LevelBucket>();

		float originalSize = _screenSize;
		float originalHalfSize = originalSize / 2;
		// Buckets split the full width evenly: 3 colors on width 8 give a step of 2 and x
		// positions of -2, 0 and 2.
		float newSize = originalSize / (_listColorValue.Count + 1);
		// A short page has a wider step than full-page padding. It therefore starts shifted left
		// by the difference and is flagged for rearranging.
		if(_defaultPadding != newSize){
			this.originalPosition_ = this.transform.position.x;
			this.onNotFocusPosition_ = this.originalPosition_ - (newSize - _defaultPadding);
			Vector3 newPos = this.transform.position;
			newPos.x = this.onNotFocusPosition_;
			this.transform.position = newPos;
			this.needArrange_ = true;
		}

	
		for (int i = 0; i < _listColorValue.Count; i++){

			float xPos = (-originalHalfSize) + (newSize * (i + 1));

			Vector3 holderPosition = new Vector3{
				x = xPos,
				y = 0f,
				z = 0f
			};
			GameObject holder = Instantiate (this.bucketPrefab_, holderPosition, Quaternion.identity) as GameObject;
			holder.transform.SetParent(this.transform, false);
			LevelBucket lb = holder.GetComponent<LevelBucket>();
			lb.SetPaintColor(_listColorValue[i]);
			this.bucketList_.Add(lb);
		}
	}

	public void WillChangePage(int _page){
		this.ToggleAllBucketsColliders(false);
		if(this.page_ == _page){
			this.isActivePage_ = true;
			this.isPageChanger_ = false;
			if(this.needArrange_){
				this.transform.DOLocalMoveX(this.originalPosition_, Constants.colorHolderTransitionTime);
			}
		} else if((_page - 1) == this.page_){
			this.isActivePage_ = true;
			this.isPageChanger_ = true;
			this.toForward_ = false;
		} else if((_page + 1) == this.page_){
			this.isActivePage_ = true;
			this.isPageChanger_ = true;
			this.toForward_ = true;
			if(this.needArrange_){
				this.transform.DOLocalMoveX(this.onNotFocusPosition_, Constants.colorHolderTransitionTime);
			}
		} else {	
			this.isActivePage_ = false;
		}
	}
	
	public void FinishedChangePage(){
		if(this.isActivePage_){
			if(this.isPageChanger_){
				this.ToggleBucketsCollidders(this.toForward_);
			}
			else{
				this.ToggleAllBucketsColliders(true);
			}
		}
	}

	public void ToggleAllBucketsColliders(bool _enable){
		foreach(LevelBucket iBucket in this.bucketList_){
			iBucket.ToggleCollision(_enable);
			// Also resets each bucket to a normal, non-toggler collider size.
			iBucket.SetPageToggler(false, false);
		}
	}

	public void ToggleBucketsCollidders(bool _toForward){
		if(_toForward){
			// Expects the group to hold at least one bucket.
			this.bucketList_[0].ToggleCollision(true);
			this.bucketList_[0].SetPageToggler(true, _toForward);
		} else {
			int pos = this.bucketList_.Count - 1;
			this.bucketList_[pos].ToggleCollision(true);
			this.bucketList_[pos].SetPageToggler(true, _toForward);
		}
	}
}
