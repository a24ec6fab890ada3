/*
 * Runs one puzzle level: it loads the level chosen in the level selector, tracks which piece part
 * is selected and where it may be placed, records each paint as an undoable move, and decides
 * after each paint whether the level is finished or a hint is due. It reaches the rest of the game
 * only through ListenersHolder: Awake registers its handlers under string event names, and it
 * sends display, dimming, painting and animation notifications by name. Step counting ties the
 * flow together: LoadLevel sums piece quantities into totalSteps, each paint raises currentStep,
 * undo and reset lower it, and AfterUsedPiece compares the two. SetPart must run before CheckPiece
 * can accept positions, because the placement bounds come from the selected part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public Image undoButtonImage_;

    /// <summary>
    /// Maps event names to handlers; the same instance is passed to Register in Awake and
    /// DeRegister in OnDestroy.
    /// </summary>
    private Dictionary<string, Func<object, object>> classListeners_;
    private Level level_;
    private LevelParams levelParams_;
    /// <summary>
    /// Undo stack of paint moves with the newest last; its count decides the undo button colour.
    /// </summary>
    private List<PieceChange> piecesUsed_;

    /// <summary>
    /// Set by SetPart and cleared to null with index -1 after every paint attempt.
    /// </summary>
    private LevelPiecePart levelPiecePart_;
    private int levelPieceIndex_;

    /// <summary>
    /// Inclusive range of anchor cells at which the selected part stays inside the grid, filled by
    /// SetPartBounds.
    /// </summary>
    private int minX;
    private int minY;
    private int maxX;
    private int maxY;
    /// <summary>
    /// Anchor cell last accepted by CheckPiece; while null, CheckPaintPiece paints nothing.
    /// </summary>
    private GridPosition piecePosition_;

    /// <summary>
    /// totalSteps is the sum of all initial piece quantities; currentStep counts paints that have
    /// not been undone.
    /// </summary>
    private int totalSteps;
    private int currentStep;
    /// <summary>
    /// Each hint is shown at most once per controller instance.
    /// </summary>
    private bool shownAllPiecesHint;
    private bool shownNotFinishedHint;

    /// <summary>
    /// Only CheckPiece takes this lock.
    /// </summary>
    private readonly object lock_ = new object();

    void Start()
    {
        piecesUsed_ = new List<PieceChange>();
        totalSteps = 0;
        currentStep = 0;
        shownAllPiecesHint = false;

        // LoadLevel yields before loading, so level_ is still null here; CheckUndoButton only
        // reads piecesUsed_.
        StartCoroutine(LoadLevel(LevelSelectorController.GetCurrentLevelParams()));
        CheckUndoButton();
        GoogleAnalyticsV4.getInstance().LogScreen("Game");
    }

    public IEnumerator LoadLevel(LevelParams _param)
    {
        yield return 0;
        levelParams_ = _param;

        // Load level
        LevelLoader.LoadLevel(_param);
        GoogleAnalyticsV4.getInstance().LogEvent("Game", "Init", levelParams_.package_.ToString(), levelParams_.stage_);

        // If no level is returned, totalSteps stays 0 and no display is created.
        level_ = LevelLoader.GetCurrentLevelLoaded(_param, false);
        if (level_ != null)
        {
            foreach (Piece piece in level_.pieces_)
            {
                // For example, pieces with quantities 2 and 3 give totalSteps 5.
                totalSteps += piece.initialQuantity_;
            }

            ListenersHolder.Notify("createDisplay", level_);
        }
    }

    void Update()
    {
    }

    public object AllGameObjectsLoaded(object _params = null)
    {
        ListenersHolder.Notify("continueAnimationDisplay", null);
        return null;
    }

    public void UndoLastMovement()
    {
        int lastPosition = piecesUsed_.Count;
        if (lastPosition <= 0)
        {
            return;
        }

        currentStep -= 1;
        // The newest move is taken and the step count lowered to match.
        PieceChange pieceChange = piecesUsed_[lastPosition - 1];
        piecesUsed_.Remove(pieceChange);
        CheckUndoButton();

        // The move was stored with quantity -1 when painted; the undo notification carries it with
        // quantity 1.
        pieceChange.quantity_ = 1;
        ListenersHolder.Notify("undoLastMovement", pieceChange);
        AudioController.Instance.PlaySFX("Button");
    }

    private void CheckUndoButton()
    {
        if (piecesUsed_.Count > 0)
        {
            undoButtonImage_.color = Constants.buttonEnabledColor;
        }
        else
        {
            undoButtonImage_.color = Constants.buttonDisabledColor;
        }
    }

    public object CheckPiece(object _params = null)
    {
        lock (lock_)
        {
            // A null position clears the highlighted cells but keeps the selected part.
            if (_params == null)
            {
                ResetSelection();
            }
            else
            {
                GridPosition position = (GridPosition)_params;
                // The anchor is accepted only inside the range from SetPartBounds, so a stored
                // piecePosition_ always lets the whole part fit on the grid.
                if (position.x_ >= minX && position.x_ <= maxX && position.y_ >= minY && position.y_ <= maxY)
                {
                    AudioController.Instance.PlaySFX("Select");
                    ListenersHolder.Notify("pieceOnGridDim", DimPositions(position));
                    ListenersHolder.Notify("pieceSelectedGrow", null);

                    piecePosition_ = position;
                }
                else
                {
                    ResetSelection();
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Clears only the anchor and highlighting; the part stays selected so the player can try
    /// another cell.
    /// </summary>
    private void ResetSelection()
    {
        ListenersHolder.Notify("pieceOnGridDim", null);
        ListenersHolder.Notify("pieceSelectedShrink", null);

        piecePosition_ = null;
    }

    /// <summary>
    /// Clears the part as well, so SetPart must run again before the next placement.
    /// </summary>
    private void ResetSelectedPart()
    {
        piecePosition_ = null;
        levelPieceIndex_ = -1;
        levelPiecePart_ = null;
        ListenersHolder.Notify("unsetSelectedPart", null);
    }

    public object CheckPaintPiece(object _params = null)
    {
        if (piecePosition_ != null)
        {
            AudioController.Instance.PlaySFX("Paint");
            ListenersHolder.Notify("paintPiece", DimPositions(piecePosition_));

            // Each paint is recorded as one move of the selected piece with quantity -1.
            PieceChange pieceChange = new PieceChange(levelPieceIndex_, -1);
            piecesUsed_.Add(pieceChange);

            currentStep++;
            CheckUndoButton();
            ListenersHolder.Notify("useSelectedPart", pieceChange);
            ListenersHolder.Notify("pieceOnGridDim", null);
        }

        // Runs even when nothing was painted, so every paint attempt drops the selection.
        ResetSelectedPart();
        ListenersHolder.Notify("updatePieceColors", null);

        return null;
    }

    public object AfterUsedPiece(object _params = null)
    {
        // Uses the first listener's response; a null response leaves the game state unchanged.
        object responseObject = ListenersHolder.Notify("checkBlockColors", level_.colorsValues_)[0];

        if (responseObject != null)
        {
            bool isCompleted = (bool)responseObject;
            if (!isCompleted)
            {
                // Every move is used but the colours do not match, so the player may need to reset
                // or undo.
                if (currentStep == totalSteps && !shownNotFinishedHint)
                {
                    int notFinishedHint;
                    bool showHint = false;
                    if (PlayerPrefs.HasKey("notFinishedHint"))
                    {
                        notFinishedHint = PlayerPrefs.GetInt("notFinishedHint");
                    }
                    else 
                    {
                        notFinishedHint = 0;
                    }

                    // PlayerPrefs keeps the counter across sessions: the first five times the hint
                    // is shown outright, later at most once every 600 seconds.
                    if (notFinishedHint < 5)
                    {
                        notFinishedHint++;
                        PlayerPrefs.SetInt("notFinishedHint", notFinishedHint);
                        showHint = true;
                    }
                    else
                    {
                        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                        int lastShownNotFinished;
                        if (PlayerPrefs.HasKey("notFinishedHintLastShow"))
                        {
                            lastShownNotFinished = PlayerPrefs.GetInt("notFinishedHintLastShow");
                        }
                        else
                        {
                            lastShownNotFinished = 0;
                        }

                        // Seconds since the Unix epoch, stored as an int.
                        int totalSeconds = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
                        // For example, last shown at 1000: at 1500 no hint, at 1601 the hint shows
                        // and 1601 is stored.
                        if (totalSeconds > lastShownNotFinished + 600)
                        {
                            PlayerPrefs.SetInt("notFinishedHintLastShow", totalSeconds);
                            showHint = true;
                        }
                    }

                    if (showHint)
                    {
                        shownNotFinishedHint = true;
                        MessageNotification.Instance.Show(new MessageNotification.MessageObject(new List<string> { "You can reset the level on\nthe top-left menu", "Or you can undo with\nthe top-right button" }, null, null));
                        GoogleAnalyticsV4.getInstance().LogEvent("Others", "Hint", "NotFinished", 0L);
                    }
                }

                // On every unfinished outcome the game goes back to IDLE so input resumes.
                GameConstants.gameState_ = GameConstants.GameState.IDLE;
            }
            else if (currentStep == totalSteps)
            {
                // Saves progress for the level picked in the selector before the finish animation
                // starts.
                DataConfigLevels.UpdateLevel(LevelSelectorController.GetCurrentLevelParams());
                GameConstants.gameState_ = GameConstants.GameState.FINISH;
                GoogleAnalyticsV4.getInstance().LogEvent("Game", "Finish", levelParams_.package_.ToString(), levelParams_.stage_);
                ListenersHolder.Notify("hideAllGrids", null);
                StartCoroutine(FinishAnimationGrow());
            }
            else
            {
                // Colours match but moves remain, so the player is reminded that all pieces must
                // be used; the same five-times-then-600-seconds rule applies.
                if (!shownAllPiecesHint)
                {
                    int allPieceHint;
                    bool showHint = false;
                    if (PlayerPrefs.HasKey("allPiecesHint"))
                    {
                        allPieceHint = PlayerPrefs.GetInt("allPiecesHint");
                    }
                    else
                    {
                        allPieceHint = 0;
                    }

                    if (allPieceHint < 5)
                    {
                        allPieceHint++;
                        PlayerPrefs.SetInt("allPiecesHint", allPieceHint);
                        showHint = true;
                    }
                    else
                    {
                        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                        int lastShownAllPieces;
                        if (PlayerPrefs.HasKey("allPiecesHintLastShow"))
                        {
                            lastShownAllPieces = PlayerPrefs.GetInt("allPiecesHintLastShow");
                        }
                        else
                        {
                            lastShownAllPieces = 0;
                        }

                        int totalSeconds = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
                        if (totalSeconds > lastShownAllPieces + 600)
                        {
                            PlayerPrefs.SetInt("allPiecesHintLastShow", totalSeconds);
                            showHint = true;
                        }
                    }

                    if (showHint)
                    {
                        shownAllPiecesHint = true;
                        MessageNotification.Instance.Show(new MessageNotification.MessageObject(new List<string> { "Remember:\nALL pieces must be used" }, null, null));
                        GoogleAnalyticsV4.getInstance().LogEvent("Others", "Hint", "AllPieces", 0L);
                    }
                }

                GameConstants.gameState_ = GameConstants.GameState.IDLE;
            }
        }

        return null;
    }

    IEnumerator FinishAnimationGrow()
    {
        ListenersHolder.Notify("growGridBlocks", null);
        // The win sound and endAnimation wait until the grow animation has had its configured
        // time.
        yield return new WaitForSeconds(Constants.finishAnimationGrowTime);

        AudioController.Instance.PlaySFX("Win");

        ListenersHolder.Notify("endAnimation", null);
    }

    /// <summary>
    /// Returns the grid cells the selected part would cover from the given anchor, or an empty list
    /// when no part is selected.
    /// </summary>
    public List<GridPosition> DimPositions(GridPosition _position)
    {
        List<GridPosition> allPositions = new List<GridPosition>();

        if (levelPiecePart_ != null)
        {
            foreach (GridPosition piecePosition in levelPiecePart_.piecesPositions_)
            {
                // Each part offset is added to the anchor; anchor (2,3) with offset (1,0) gives
                // cell (3,3).
                GridPosition gridPosition = new GridPosition(_position.x_ + piecePosition.x_, _position.y_ + piecePosition.y_);
                allPositions.Add(gridPosition);
            }
        }

        return allPositions;
    }

    public object SetPart(object _params = null)
    {
        // The payload must be a LevelPieceBound whose parts_ object carries a LevelPiecePart
        // component.
        LevelPieceBound levelPieceBound = (LevelPieceBound)_params;
        levelPieceIndex_ = levelPieceBound.index_;

        GameObject levelPieceParts = levelPieceBound.parts_;
        levelPiecePart_ = levelPieceParts.GetComponent<LevelPiecePart>();

        SetPartBounds();
        return null;
    }

    private void SetPartBounds()
    {
        Vector2 maxBounds = levelPiecePart_.GetMaxBounds();
        Vector2 minBounds = levelPiecePart_.GetMinBounds();
        int gridSize = level_.gridSize_;

        // A part whose lowest offset is negative needs an anchor far enough in; a min offset of -1
        // gives minX 1.
        minX = -(int)minBounds.x;
        minY = -(int)minBounds.y;

        // With gridSize 5 and a max x offset of 2, maxX is 2, so anchors 0 to 2 keep the part on
        // the grid.
        maxX = gridSize - 1 - (int)maxBounds.x;
        maxY = gridSize - 1 - (int)maxBounds.y;
    }

    public object ResetGame(object _params = null)
    {
        // Only progress is cleared; totalSteps and the hint flags are kept.
        currentStep = 0;
        piecesUsed_.Clear();
        CheckUndoButton();
        return null;
    }

    void Awake()
    {
        // Handlers are registered in Awake, before Start begins loading, so they already exist
        // when createDisplay is sent.
        classListeners_ = new Dictionary<string, Func<object, object>>
        {
            { "allGameObjectsLoaded", AllGameObjectsLoaded },
            { "setSelectedPart", SetPart },
            { "pieceOnGrid", CheckPiece },
            { "checkPiecePaint", CheckPaintPiece },
            { "afterUsedPiece", AfterUsedPiece },
            { "resetGame", ResetGame }
        };

        ListenersHolder.Register(classListeners_);
    }

    void OnDestroy()
    {
        // The same dictionary instance is removed so no handler of a destroyed controller stays
        // registered.
        ListenersHolder.DeRegister(classListeners_);
    }

}
