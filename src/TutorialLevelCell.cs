/*
 * A clickable level square that colors itself by its cleared state and, when cleared, plays a
 * scale bounce and notifies the menu. SetValue uses Constants.GetCellColor for cleared cells and
 * white for the rest. A mouse click reaches MouseDown unless Constants.isTouch is set. Only
 * cleared cells react: they send "createLevelCells" with their number at once and "levelCellClick"
 * after the bounce. SetPath creates or destroys two path objects and styles one of them by
 * comparing pathTo_ with the given number.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialLevelCell : MonoBehaviour
{
    public GameObject mySquare_;
    public GameObject pathToSquareIn_;
    public GameObject pathFromSquareOut_;
    public int myNumber_;
    public int pathTo_;
    public bool cleared_;

    public void SetValue(int _number, bool _isWhite)
    {
        myNumber_ = _number;
        cleared_ = _isWhite;
        if (cleared_)
        {
            gameObject.GetComponent<Image>().color = Constants.GetCellColor(myNumber_);
        }
        else
        {
            gameObject.GetComponent<Image>().color = Constants.whiteColor;
        }
    }

    void OnMouseDown()
    {
        // With touch input on, mouse clicks are ignored; MouseDown is public, so it can be called
        // without the mouse event.
        if (Constants.isTouch)
        {
            return;
        }
        MouseDown();
    }

    public void MouseDown()
    {
        if (cleared_)
        {
            SelectAnimation();
            ListenersHolder.Notify("createLevelCells", myNumber_);
        }
    }

    void SelectAnimation()
    {
        Sequence mySequence = DOTween.Sequence();
        // Scales to 1.4 and back to 1 using the up and down times; the level click is sent only
        // after both steps finish.
        mySequence.Append(transform.DOScale(1.4f, Constants.levelCellAnimationSelectionTimeUp));
        mySequence.Append(transform.DOScale(1, Constants.levelCellAnimationSelectionTimeDown));
        mySequence.OnComplete(() => {
            // myNumber_ is sent boxed as an int, the type MenuButtons.LevelCellClick casts to.
            ListenersHolder.Notify("levelCellClick", myNumber_);
        });
    }

    void SetPath(int _number, bool _complete)
    {
        if (_complete)
        {
            GameObject go;
            // Path objects are created only when missing and are reused on later calls.
            if (pathToSquareIn_ == null)
            {
                pathToSquareIn_ = LevelSelectorController.CreatePath(mySquare_, 2 * mySquare_.transform.localPosition);
            }
            if (pathFromSquareOut_ == null)
            {
                pathFromSquareOut_ = LevelSelectorController.CreatePath(mySquare_, new Vector2());
            }

            go = pathToSquareIn_;
            
            float degZ = 0f;
            Color colorPath = Constants.unselectedLevelColor;
            // pathTo_ between 1 and _number - 1 styles the incoming path, rotated -90 for an even
            // pathTo_ and 90 for an odd one. pathTo_ above _number styles the outgoing path with
            // the opposite rotation. Otherwise the incoming path stays unrotated in the unselected
            // color. For example, _number 5 with pathTo_ 4 styles the incoming path at -90
            // degrees.
            if (pathTo_ > 0 && pathTo_ < _number)
            {
                go = pathToSquareIn_;
                degZ = (pathTo_ % 2 == 0) ? -90f : 90f;
                // The incoming path takes this cell's color when the cell is cleared, and the
                // selected-level color otherwise.
                colorPath = (cleared_) ? Constants.GetCellColor(myNumber_) : Constants.selectedLevelColor;
            }
            else if (pathTo_ > _number)
            {
                go = pathFromSquareOut_;
                degZ = (pathTo_ % 2 == 0) ? 90f : -90f;
                colorPath = Constants.GetCellColor(pathTo_);
            }

            Image path = go.GetComponent<Image>();
            path.color = colorPath;
            go.transform.rotation = Quaternion.Euler(0, 0, degZ);
            // Only the incoming path is moved back to the local origin after styling.
            pathToSquareIn_.transform.localPosition = new Vector2();
        }
        else
        {
            // Unity treats destroyed objects as null in these checks, so a later call with
            // _complete true creates new path objects.
            if (pathToSquareIn_ != null)
                Destroy(pathToSquareIn_);
            if (pathFromSquareOut_ != null)
                Destroy(pathFromSquareOut_);
        }
    }
}
