/*
 * Controls the look of one entry in the package list: title, description, cleared count, color,
 * and DOTween animations of its shadow, block, selector and text group. A tap calls OnRelease,
 * which sends the cell itself as "packageCellClick". The chosen cell then plays AnimateSelection,
 * which ends by notifying "createLevelCells". AnimateFade, ForceHide and AnimateShow move the cell
 * between two looks. The hidden look has shadow scale 0.8, no color, and texts faded and moved to
 * x -0.5. The shown look has scale 1.25, the cell color, and texts at x 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PackageCell : MonoBehaviour
{
    public INKdPackage package_;
    public GameObject shadow_;
    public Image block_;
    public Image selectorImage_;
    public GameObject selector_;
    public CanvasGroup canvasGroupTexts_;
    public Text title_;
    public Text description_;
    public Text levels_;

    /// <summary>
    /// currentColor_ is the color the block returns to when shown, so SetCellColor must run before
    /// AnimateShow or ResetAnimation. selectorColor_ is currentColor_ passed through
    /// Constants.DarkenColor with 30.
    /// </summary>
    Color currentColor_, selectorColor_;

    public void AnimateFade()
    {
        float animationTime = Constants.packageCellAnimationFadeTime;

        shadow_.transform.DOScaleY(0.8f, animationTime);
        block_.DOColor(Constants.packageCellNoColor, animationTime);

        canvasGroupTexts_.gameObject.transform.DOMoveX(-0.5f, animationTime);
        canvasGroupTexts_.DOFade(0, animationTime);
    }

    public void AnimateSelection()
    {
        float animationTime = Constants.packageCellAnimationFadeTime;

        // After the selection delay, the shadow grows to 1.3 and the selector slides to
        // -packageCellSelectorLeftSize. The cell starts fading out only when that slide ends.
        shadow_.transform.DOScaleY(1.3f, animationTime).SetDelay(Constants.packageCellAnimationSelectionTimeDelay);
        selector_.transform.DOMoveX(-Constants.packageCellSelectorLeftSize, animationTime).SetDelay(Constants.packageCellAnimationSelectionTimeDelay).OnComplete(() =>
            {
                shadow_.transform.DOScaleY(0.8f, animationTime);
                block_.DOColor(Constants.packageCellNoColor, animationTime);
                // The selector jumps back to its resting x at once, as in Start, so it is in place
                // for the next show.
                selector_.transform.DOMoveX(Constants.packageCellSelectorLeftSize, 0);
                canvasGroupTexts_.DOFade(0, animationTime).OnComplete (() => 
                {
                    // Sent only after the texts finish fading, so the level grid starts once this
                    // cell is gone.
                    ListenersHolder.Notify("createLevelCells", null);
                });
            });
    }

    public void AnimateShow(TweenCallback _callback = null)
    {
        // Zero-duration tweens snap to the hidden look first, so the show always starts from the
        // same state.
        shadow_.transform.DOScaleY(0.8f, 0f);
        block_.DOColor(Constants.packageCellNoColor, 0f);
        
        canvasGroupTexts_.gameObject.transform.DOMoveX(-0.5f, 0f);
        // The fade-in begins in the completion of the zero-length fade. _callback, if given, runs
        // when the texts are fully shown.
        canvasGroupTexts_.DOFade(0, 0).OnComplete(() =>
        {
            shadow_.transform.DOScaleY(1.25f, Constants.packageCellAnimationFadeTime);
            block_.DOColor(currentColor_, Constants.packageCellAnimationFadeTime);
            canvasGroupTexts_.gameObject.transform.DOMoveX(0f, Constants.packageCellAnimationFadeTime);
            canvasGroupTexts_.DOFade(1, Constants.packageCellAnimationFadeTime).OnComplete(_callback);
        });
    }

    public void ForceHide()
    {
        // Same hidden look as the first step of AnimateShow, with no fade-in afterwards.
        shadow_.transform.DOScaleY(0.8f, 0f);
        block_.DOColor(Constants.packageCellNoColor, 0f);

        canvasGroupTexts_.gameObject.transform.DOMoveX(-0.5f, 0f);
        canvasGroupTexts_.DOFade(0, 0);
    }

    public void ResetAnimation()
    {
        // Snaps straight to the shown look, with zero-duration tweens.
        shadow_.transform.DOScaleY(1.25f, 0);
        block_.DOColor(currentColor_, 0);
        canvasGroupTexts_.gameObject.transform.DOMoveX(0, 0);
        canvasGroupTexts_.DOFade(1, 0);
    }

    public void SetPackage(INKdPackage _package)
    {
        package_ = _package;
        title_.text = package_.packageName_;
        description_.text = package_.description_;
        UpdateLevelsCleared();
    }

    public void UpdateLevelsCleared()
    {
        // The cleared count comes from saved progress keyed by packageUID_; for example, 3 cleared
        // of 20 shows "3/20".
        int cleared = DataConfigLevels.GetPackage(package_.packageUID_).TotalLevelsCleared();
        levels_.text = cleared + "/" + package_.totalLevels_;
    }

    public void SetCellColor(Color _color)
    {
        currentColor_ = _color;
        selectorColor_ = Constants.DarkenColor(currentColor_, 30);
        block_.color = currentColor_;
        selectorImage_.color = selectorColor_;
    }

    public void OnRelease()
    {
        ListenersHolder.Notify("packageCellClick", this);
    }

	void Start () 
    {
        // The selector rests at +packageCellSelectorLeftSize, the side opposite to where
        // AnimateSelection slides it.
        selector_.transform.DOMoveX(Constants.packageCellSelectorLeftSize, 0);
	}
	
	void Update ()
    {
	}
}
