/*
 * Builds the package list of the menu and switches it between the package view and the level view.
 * Start creates one PackageCell per loaded package, sizes the scroll content and picks the menu
 * state. With no selected package the state is PACKAGE. With a selected package the state is
 * LEVELS, the header shows that package, and every cell is hidden at once. "packageSelected"
 * animates the header, plays selection on the chosen cell and fade on the others.
 * "createLevelCells" hides the list, and "showPackages" brings it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PackagesHolder : MonoBehaviour 
{
    public Canvas canvas_;
    public GameObject packageCellPrefab_;
    public ScrollRect scrollRect_;
    public GameObject cellList_;
    public Text packageText_;
    public Text levelText_;

    //cached variable
    public List<PackageCell> packageList_;

    private Dictionary<string, Func<object, object>> classListeners_;

    void Start () 
    {
        packageList_ = new List<PackageCell>();
        List<INKdPackage> packages = PackagesLoader.GetPackages();
        int N = packages.Count;
        
        //Set container for packages position and size
        RectTransform rect = cellList_.GetComponent<RectTransform>();
        // More than five packages need scrolling, so the content height is 150 per cell plus 50.
        // For example, 8 packages give a height of 1250 and y = -50 - 2 * 75 = -200. Up to five
        // packages fit in a fixed 950-high box with scrolling turned off.
        if (N > 5)
        {
            cellList_.transform.localPosition = new Vector2(0f, -50 - ((N-6) * 75));
            rect.sizeDelta = new Vector2(Constants.canvasWidth, 50 + (N * 150));
        }
        else
        {
            scrollRect_.vertical = false;
            rect.sizeDelta = new Vector2(Constants.canvasWidth, 950);
        }
        
        RectTransform rect2 = canvas_.GetComponent<RectTransform>();
        rect2.sizeDelta = new Vector2(Constants.canvasWidth, 1000f);

        // Init packages data
        float posY = 50;
        foreach (INKdPackage package in packages)
        {
            // Cells sit 150 apart going down; the first one is at y = -100.
            posY -= 150;

            //instance of the cell
            Vector3 vec;
            vec = new Vector3();
            vec.x = 0f;
            vec.y = posY;
            vec.z = 0f;

            GameObject go = Instantiate(packageCellPrefab_, vec, Quaternion.identity) as GameObject;
            go.transform.SetParent(cellList_.transform, false);
            PackageCell pkCell = go.GetComponent<PackageCell>();

            //set values
            pkCell.SetPackage(package);
            // Every cell starts with the same initial color.
            pkCell.SetCellColor(Constants.packageCellInitialColor);

            packageList_.Add(pkCell);
        }

        //check if some package is selected
        INKdPackage packageSelected = LevelSelectorController.GetCurrentPackage();
        // A package still set in LevelSelectorController (BackToHome clears it) puts the menu
        // straight into the level view.
        Constants.menuState = (packageSelected != null) ? Constants.MenuState.LEVELS : Constants.MenuState.PACKAGE;

        if (Constants.menuState == Constants.MenuState.PACKAGE)
        {
            packageText_.text = "Packages";
            levelText_.text = "       ";
            ListenersHolder.Notify("hideBackToPackageButtonForced", null);
        }
        else
        {
            packageText_.text = packageSelected.packageName_;
            levelText_.text = DataConfigLevels.GetPackage(packageSelected.packageUID_).TotalLevelsCleared() + "/" + packageSelected.totalLevels_;
            ListenersHolder.Notify("showBackToPackageButtonForced", null);

            scrollRect_.gameObject.SetActive(false);
            //immediately hide all packages, this is state returning from levels
            foreach (var pkCell in packageList_)
            {
                // Snapped hidden with no animation, so ShowPackages can later animate the cells
                // back in.
                pkCell.ForceHide();
            }
        }

        ListenersHolder.Notify("hideLoading", null);
    }
    
    public object PackageSelected(object _params = null)
    {
        // _params is the PackageCell sent by PackageCellClick; any other type throws on the cast.
        PackageCell pkCell = (PackageCell)_params;
        INKdPackage package = pkCell.package_;
        LevelSelectorController.SetPackage(package);

        // Killing earlier text tweens stops a previous DOText from overwriting the new header.
        packageText_.DOKill();
        levelText_.DOKill();
        levelText_.DOText(DataConfigLevels.GetPackage(package.packageUID_).TotalLevelsCleared() + "/" + package.totalLevels_, Constants.packageCellAnimationFadeTime);
        packageText_.DOText(package.packageName_, Constants.packageCellAnimationFadeTime);
        
        foreach (var cell in packageList_)
        {
            // A reference comparison picks the clicked cell. Only that cell's AnimateSelection
            // later sends "createLevelCells".
            if (cell == pkCell)
            {
                cell.AnimateSelection();
            }
            else
            {
                cell.AnimateFade();
            }
        }

        return null;
    }

    public object CreateLevelCells(object _params = null)
    {
        // Hides the package list while the level grid is built; LevelsHolder handles the same
        // message.
        scrollRect_.gameObject.SetActive(false);
        return null;
    }

    public object ShowPackages(object _params = null)
    {
        scrollRect_.gameObject.SetActive(true);
        foreach (var pkCell in packageList_)
        {
            pkCell.AnimateShow();
        }

        packageText_.DOKill();
        levelText_.DOKill();
        levelText_.DOText("       ", Constants.packageCellAnimationFadeTime);
        // The package is cleared and the state returns to PACKAGE only when the header animation
        // ends. Package clicks need PACKAGE, so they wait until then.
        packageText_.DOText("Packages", Constants.packageCellAnimationFadeTime).OnComplete(() =>
        {
            LevelSelectorController.SetPackage(null);
            Constants.menuState = Constants.MenuState.PACKAGE;
        });

        return null;
    }

    //-------------------- Listeners ---------------------
	void Awake () 
    {
        classListeners_ = new Dictionary<string, Func<object, object>>()
        {
            {"packageSelected",  this.PackageSelected},
            {"createLevelCells", this.CreateLevelCells},
            {"showPackages", this.ShowPackages},
        };
        ListenersHolder.Register(classListeners_);
	}

    void OnDestroy()
    {
        ListenersHolder.DeRegister(classListeners_);
    }
}
