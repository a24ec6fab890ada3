/*
 * Handles menu buttons and cell clicks, letting each one act only in the menu state it belongs to.
 * Each handler checks Constants.menuState under a lock. Most handlers switch the state to CHANGING
 * before acting, so repeated clicks are ignored until another component sets LEVELS or PACKAGE
 * again. Going home or into a level sends "showLoading" with a callback that loads the scene.
 * Going back to packages and selecting a package are forwarded as messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MenuButtons : MonoBehaviour 
{
    private Dictionary<string, Func<object, object>> classListeners_;

    readonly object lock_ = new object();

    void Start()
    {
        AudioController.Instance.PlayBGM("Menu", false);
        GoogleAnalyticsV4.getInstance().LogScreen("Menu");
    }

    public void BackToHome()
    {
        lock (lock_)
        {
            if (Constants.menuState == Constants.MenuState.LEVELS || Constants.menuState == Constants.MenuState.PACKAGE)
            {
                AudioController.Instance.PlaySFX("Button");
                // Clearing the selected package makes the next menu load start at the package
                // list.
                LevelSelectorController.SetPackage(null);
                ListenersHolder.Notify("showLoading", new TweenCallback(() =>
                {
                    Application.LoadLevel("MainMenu");
                }));
            }
        }
    }

    public void BackToPackages()
    {
        lock (lock_)
        {
            if (Constants.menuState == Constants.MenuState.LEVELS)
            {
                Constants.menuState = Constants.MenuState.CHANGING;
                AudioController.Instance.PlaySFX("Button");
                ListenersHolder.Notify("backToPackages", null);
            }
        }
    }

    public object PackageCellClick(object _params = null)
    {
        lock (lock_)
        {
            if (Constants.menuState == Constants.MenuState.PACKAGE)
            {
                Constants.menuState = Constants.MenuState.CHANGING;
                AudioController.Instance.PlaySFX("Button");
                // _params is the clicked PackageCell, passed on unchanged to "packageSelected".
                ListenersHolder.Notify("packageSelected", _params);
            }
        }

        return null;
    }

    public object LevelCellClick(object _params = null)
    {
        // A level click without a level number is ignored before taking the lock.
        if (_params == null)
        {
            return null;
        }

        lock (lock_)
        {
            if (Constants.menuState == Constants.MenuState.LEVELS)
            {
                Constants.menuState = Constants.MenuState.CHANGING;
                AudioController.Instance.PlaySFX("Button");
                // _params must be a boxed int level number; any other type throws on the cast.
                int levelSelected = (int)_params;
                LevelSelectorController.SetLevelParams(levelSelected);
                // The level-loading notice goes out 0.2 seconds later through the coroutine, while
                // the loading screen is requested at once.
                StartCoroutine(ShowLevelLoading());
                ListenersHolder.Notify("showLoading", new TweenCallback(() =>
                {
                    Application.LoadLevel("Level");
                }));
            }
        }

        return null;
    }

    IEnumerator ShowLevelLoading()
    {
        yield return new WaitForSeconds(0.2f);
        ListenersHolder.Notify("showLevelLoading", null);
    }

    void Awake()
    {
        classListeners_ = new Dictionary<string, Func<object, object>>()
        {
            {"packageCellClick", this.PackageCellClick},
            {"levelCellClick", this.LevelCellClick},
        };
        ListenersHolder.Register(classListeners_);
    }

    void OnDestroy()
    {
        ListenersHolder.DeRegister(classListeners_);
    }
}
