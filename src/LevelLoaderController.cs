/*
 * Runs a single persistent loading overlay driven by named callbacks registered with
 * ListenersHolder. The showLevelLoading callback fades both texts in, starts an endless
 * dot-cycling sequence and resets the loaded count, while each gameObjectLoaded callback
 * increments that count. Once the overlay is showing, Update checks the count each frame; at four
 * it kills the sequence and starts a coroutine that waits, fades the texts out and notifies
 * allGameObjectsLoaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LevelLoaderController : MonoBehaviour
{
    public Text levelText_;
    public Text loadingText_;

    /// <summary>
    /// Counts gameObjectLoaded calls since the last ShowLevelLoading reset; Update acts once it
    /// reaches four.
    /// </summary>
    private int totalLoaded_;


    static LevelLoaderController instance = null;
    public static LevelLoaderController Instance { get { return instance; } }

    private Dictionary<string, System.Func<System.Object, System.Object>> classListeners_ ;

    /// <summary>
    /// Arms the Update check so the completion path runs only once per loading show.
    /// </summary>
    private bool canCheck_;

    public object GameObjectLoaded(object _params = null)
    {
        totalLoaded_++;
        return null;
    }

    private void Reset()
    {


    }

    private string[] loadingList_ = { "Loading", ".Loading.", "..Loading..", "...Loading..." };
    private Sequence loadingSequence_;
    public object ShowLevelLoading(object _params = null)
    { 
        Color cTarget = Constants.textsColor;
        cTarget.a = 0f;

        levelText_.color = cTarget;
        loadingText_.color = cTarget;

        levelText_.text = LevelSelectorController.GetLevelTitle();
        loadingText_.text = "Loading";

        int quantityDots = 0;
        DOTween.ToAlpha(() => levelText_.color , x =>     
        levelText_.color = x, 1f, .3f);

        DOTween.ToAlpha(() => loadingText_.color, x =>
        loadingText_.color = x, 1f, .3f);

        loadingSequence_ = DOTween.Sequence();

        
        loadingSequence_.AppendCallback(() =>
        {
            quantityDots++;
            // Wraps the index to 0 through 3 so it stays inside loadingList_; the first pass shows
            // index 1, ".Loading.".
            quantityDots %= loadingList_.Length;
            loadingText_.text =  loadingList_[quantityDots];
        });
        loadingSequence_.AppendInterval(.5f);

        // -1 repeats the callback-then-half-second cycle until Kill stops it.
        loadingSequence_.SetLoops(-1);
        loadingSequence_.Play();

        totalLoaded_ = 0;
        canCheck_ = true;
        return null;
    }

    void Awake()
    {
        // A duplicate instance destroys its object and returns before registering listeners.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }


        classListeners_ = new Dictionary<string, System.Func<System.Object, System.Object>> { 
          {"gameObjectLoaded",GameObjectLoaded},  
            {"showLevelLoading",ShowLevelLoading},
   
};

        ListenersHolder.Register(classListeners_);

        DontDestroyOnLoad(this.gameObject);
    }


    IEnumerator NotifyLoaded()
    { 
        yield return new WaitForSeconds(.5f);
        DOTween.ToAlpha(() => levelText_.color, x =>
        levelText_.color = x, 0f, .3f);

        DOTween.ToAlpha(() => loadingText_.color, x =>
        loadingText_.color = x, 0f, .3f);
        ListenersHolder.Notify("allGameObjectsLoaded", null);
    }

    void Update()
    {

        if (canCheck_ && totalLoaded_ >= 4)
        {
        
            canCheck_ = false;
            loadingSequence_.Kill(false);
            StartCoroutine(NotifyLoaded());


        }



    }


    void OnDestroy()
    {
        ListenersHolder.DeRegister(classListeners_);
    }
}
