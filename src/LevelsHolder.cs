/*
 * Builds and animates the grid of level cells for the current package in the level menu. Start
 * records the shown and hidden positions of the scroll view. If a package is already selected,
 * Start builds that package's cells at once and shows them without animation; otherwise the cells
 * are built when the "createLevelCells" message arrives. Show and Hide slide the scroll view and
 * fade its canvas group, and Hide notifies "showPackages" when it finishes. Both message handlers
 * are registered with ListenersHolder in Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class LevelsHolder : MonoBehaviour 
{
    public GameObject levelCellPrefab_;
    public GameObject levelLinePrefab_;
    public ScrollRect scrollRect_;
    public GameObject cellList_;
    public CanvasGroup canvasGroup_;
    
    /// <summary>
    /// Message-name-to-handler map, kept so the same dictionary instance can be deregistered in
    /// OnDestroy.
    /// </summary>
    private Dictionary<string, Func<object, object>> classListeners_;
    private List<LevelCell> listCell_;
    private float maxCellsPerLine_;
    /// <summary>
    /// Package whose cells are currently built; CreateLevelCells compares it by reference to decide
    /// whether to rebuild.
    /// </summary>
    private INKdPackage currentPackage_;

    Vector3 hiddenPosition_, shownPosition_;

    void Start()
    {
        Vector3 pos = scrollRect_.transform.position;
        shownPosition_ = pos;
        // The hidden position is the shown position raised by 0.5 world units, so Show slides the
        // grid down into place and Hide slides it up.
        pos.y += 0.5f;
        hiddenPosition_ = pos;

        INKdPackage package = LevelSelectorController.GetCurrentPackage();
        if (package != null)
        {
            // -1 means there is no played level to scroll to.
            int levelPlayed = -1;
            LevelParams levelParams = LevelSelectorController.GetCurrentLevelParams();
            if (levelParams != null)
            {
                levelPlayed = levelParams.stage_;
            }
            Create(package, levelPlayed);
            // When returning to a selected package, the slide-in is skipped and the menu state is
            // set at once.
            ShowWithoutTween();
        }
    }

    public void Show()
    {
        scrollRect_.transform.DOKill();
        // Killing the transform's tweens and snapping to the hidden position gives every slide-in
        // the same starting point.
        scrollRect_.transform.position = hiddenPosition_;
        scrollRect_.transform.DOMove(shownPosition_, Constants.levelLineAnimationTime);
        // The menu state becomes LEVELS, and deceleration is restored, only after the fade ends.
        // Until then, MenuButtons ignores level clicks because it requires LEVELS.
        canvasGroup_.DOFade(1, Constants.levelLineAnimationTime).OnComplete(() =>
        {
            Constants.menuState = Constants.MenuState.LEVELS;
            scrollRect_.decelerationRate = 0.135f;
        });
    }

    public void ShowWithoutTween()
    {
        scrollRect_.transform.DOKill();
        scrollRect_.transform.position = shownPosition_;
        canvasGroup_.alpha = 1;
        Constants.menuState = Constants.MenuState.LEVELS;
        scrollRect_.decelerationRate = 0.135f;
    }

    public void Hide()
    {
        scrollRect_.transform.DOKill();
        scrollRect_.transform.position = shownPosition_;
        scrollRect_.transform.DOMove(hiddenPosition_, Constants.levelLineAnimationTime);
        // When the fade-out ends, the package list is told to reappear through "showPackages".
        canvasGroup_.DOFade(0, Constants.levelLineAnimationTime).OnComplete(() =>
        {
            ListenersHolder.Notify("showPackages", null);
        });
    }

    public void HideWithoutTween()
    {
        scrollRect_.transform.DOKill();
        scrollRect_.transform.position = hiddenPosition_;
        canvasGroup_.alpha = 0;
    }

    /// <summary>
    /// Places one LevelCell per level in rows of Constants.levelsPerLine and marks each cell from
    /// the saved progress. It then sizes and offsets the scroll content, shifting it toward the row
    /// of _levelPlayed when that level is present.
    /// </summary>
    void Create(INKdPackage _package, int _levelPlayed = -1)
    {
        currentPackage_ = _package;
        INKdPackageSave package = DataConfigLevels.GetPackage(currentPackage_.packageUID_);
        int n = 0, m = 0, levelNumber = 1;
        int levelsPerLine = Mathf.FloorToInt(Constants.levelsPerLine);
        int totalLevels = _package.totalLevels_;

        // Rows round up; for example, 10 levels at 4 per line give 3 rows.
        int rows = Mathf.CeilToInt((float)totalLevels / (float)levelsPerLine);

        // The starting x centres each row. With 4 per line, posX = (0.5 - 2) * bounds = -1.5
        // bounds, so the columns sit at -1.5, -0.5, 0.5 and 1.5 bounds.
        float posX = (0.5f - (float)levelsPerLine / 2) * Constants.levelCellBounds;
        
        float posY = -100f;
        float gapY = Constants.levelCellBounds;
        // Rows step down by one cell bound from y = -100; columns use the same step, so the cells
        // form a square grid.
        float finalY = -gapY;

        float extraMove = 0;

        for (n = 0; n < rows; n++)
        {
            for (m = 0; m < levelsPerLine; m++)
            {
                if (levelNumber > totalLevels)
                {
                    // The last row may be partial; setting n to rows before the break also ends
                    // the outer loop.
                    n = rows;
                    break;
                }
                else
                {
                    Vector3 vec = new Vector3();
                    vec.y = posY + (n * finalY);
                    vec.x = posX + (m * gapY);

                    GameObject go = Instantiate(levelCellPrefab_, vec, Quaternion.identity) as GameObject;
                    go.transform.SetParent(cellList_.transform, false);
                    LevelCell lvlCell = go.GetComponent<LevelCell>();
                    lvlCell.SetValue(levelNumber, package.IsLevelCleared(levelNumber));
                    listCell_.Add(lvlCell);

                    if (levelNumber == _levelPlayed)
                    {
                        // Remembers the y of the level just played, so the content can be scrolled
                        // to it.
                        extraMove = vec.y;
                    }
                    ++levelNumber;
                }
            }
        }

        RectTransform rect = cellList_.GetComponent<RectTransform>();
        float totalY = rows * gapY;
        // Content taller than 850 scrolls. Otherwise the content sits in a fixed 950-high box with
        // vertical scrolling turned off.
        if (totalY > 850)
        {
            float extraPos = (_levelPlayed != -1) ? extraMove + 425f : 0;
            float maxAmountGoingUp = (totalY - 800) / 2f;

            // The offset is clamped to ±(totalY - 800)/2. Example: 20 rows with bound 100 give
            // totalY 2000 and a limit of 600. With no played level the offset is -600. A played
            // level at y = -1000 gives extraPos -575 and an offset of -(600 - 575) = -25.
            float amountGoingup = -(maxAmountGoingUp + extraPos);
            amountGoingup = Mathf.Min(maxAmountGoingUp, amountGoingup);
            amountGoingup = Mathf.Max(-maxAmountGoingUp, amountGoingup);

            cellList_.transform.localPosition = new Vector2(0, amountGoingup);
            // The content height is the rows plus 50 extra units.
            rect.sizeDelta = new Vector2(Constants.canvasWidth, 50 + (rows * gapY));
            scrollRect_.vertical = true;
        }
        else
        {
            cellList_.transform.localPosition = new Vector2(0, -50);
            rect.sizeDelta = new Vector2(Constants.canvasWidth, 950);
            scrollRect_.vertical = false;
        }
    }

    //-------------------- Listeners ---------------------
    
    public object CreateLevelCells(object _params = null)
    {
        // Cells are rebuilt only when the selected package differs by reference from the one
        // already built, and the old cell objects are destroyed first. Create gets no played level
        // here, so no scroll offset toward a level is applied.
        INKdPackage package = LevelSelectorController.GetCurrentPackage();
        if (package != currentPackage_)
        {
            foreach (LevelCell lvlCell in listCell_)
            {
                Destroy(lvlCell.gameObject);
            }
            listCell_.Clear();
            Create(package);
        }
        // Show runs one frame later, through the coroutine.
        StartCoroutine(ShowCells());
        return null;
    }

    IEnumerator ShowCells()
    {
        yield return 0;
        Show();
    }

    //occurs when clicking on the back arrow
    public object BackToPackages(object _params = null)
    {
        // Zeroing the deceleration stops scroll inertia while hiding; Show sets it back to 0.135.
        scrollRect_.decelerationRate = 0;
        StartCoroutine(HideCells());
        return null;
    }

    IEnumerator HideCells()
    {
        yield return 0;
        Hide();
    }

	void Awake ()
    {
        listCell_ = new List<LevelCell>();
        classListeners_ = new Dictionary<string, Func<object, object>>()
        {
            {"createLevelCells", this.CreateLevelCells},
            {"backToPackages", this.BackToPackages},
        };
        ListenersHolder.Register(classListeners_);
    }

    void OnDestroy()
    {
        ListenersHolder.DeRegister(classListeners_);
    }
}
