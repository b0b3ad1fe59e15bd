/*
 * Runs the stage loop: Awake loads saved progress through the stage manager and starts in Clear,
 * so no completion is checked until a stage is loaded. LoadStage resets the game, units and grid,
 * then reads Stage_<n>.cpd from streaming assets and switches the state to Playing. It reads
 * through WWW on Android and iOS and straight from the file elsewhere. FixedUpdate watches the
 * grid's completion flag. When the flag is set while Playing, it switches to Clear, records the
 * stage as cleared and plays the clear effects. Next and previous wrap the index within
 * 1..StageIndexMax.
 */
using UnityEngine;
using System.Collections;

public class LHGameManager : MonoBehaviour
{
    public enum eGameState
    {
        Playing,
        Clear,
    }

    /// <summary>
    /// Clear also means "not playing": it is set in Awake and after a win, and only the end of
    /// LoadStage sets Playing.
    /// </summary>
    eGameState      GameState;

    int             StageIndexNow;
    public int      StageIndexMax;

    public LHCamera         MainCamera;
    public LHGridPreFab     GridPreFab;
    LHUserInput             UserInput;
    LHUnitManager           UnitManager;
    LHStageManager          StageManager;
    public LHScreenEffect   ScreenEffect;
    
    public LHUIInGame       InGameUI;
    LHDataHandler_V3        DataHandler = new LHDataHandler_V3();
    //--------------------------------------------------------
    public int GetStageIndex()
    {
        return StageIndexNow;
    }
    private void Awake()
    {
        UserInput = GetComponent<LHUserInput>();
        UnitManager = GetComponent<LHUnitManager>();
        StageManager = GetComponent<LHStageManager>();

        StageManager.Reset(StageIndexMax);
        // LastStageIndex is static and filled by StageManager.Reset, so this read must come after
        // that call.
        StageIndexNow = LHStageManager.LastStageIndex;

        GameState = eGameState.Clear;

        InGameUI.Initialize();
        InGameUI.CreateWorldMap(StageManager);

    }
    private void FixedUpdate()
    {
        // The state change and the reset of the flag together make the clear sequence run once per
        // win.
        if ((eGameState.Playing == GameState) && GridPreFab.IsCompleteAllUnits)
        {
            GameState = eGameState.Clear;
            GridPreFab.IsCompleteAllUnits = false;

            StartCoroutine(OnGameClear());
            ScreenEffect.GameClear();

            LHUnitySoundPlayer.Instance.PlayClear();
        }

        if ((eGameState.Playing == GameState) && (false == GridPreFab.IsCompleteAllUnits))
        {
            CheckShortcutKeys();
        }
    }
    //--------------------------------------------------------
    public void Initialize()
    {
        MainCamera.ChangeCamera(eCameraMode.InGameIso);
    }
    public void ResetGame()
    {
        Debug.Log("GameManager - ResetGame\n");
        // Persists the current index so the next launch reopens it. Next and previous update
        // StageIndexNow before LoadStage calls this, so the new stage is the one that gets saved.
        StageManager.SaveLastStageIndex(StageIndexNow);

        UserInput.ResetUserInput();
        UserInput.SetInputMode(eInputMode.eInGame);


        GridPreFab.ResetGame();
        GridPreFab.ShowPickingPlane(false);


        ScreenEffect.Reset();

        InGameUI.TouchToNextStage.SetActive(false);
        InGameUI.SetStageIndex(StageIndexNow);
        InGameUI.ShowMenuAndStageIndex(true);
    }
    public void ShowStageMoveArrows(bool isShow)
    {
        if (isShow)
        {
            // Next is allowed only when the current stage is cleared, and previous only when the
            // stage before it (wrapping) is cleared.
            bool isCanPrev = StageManager.CanMovePrev(StageIndexNow);
            bool isCanNext = StageManager.CanMoveNext(StageIndexNow);

            InGameUI.ShowArrows(isCanPrev, isCanNext);
        }
        else
        {
            InGameUI.ShowArrows(false, false);
        }

    }
    //--------------------------------------------------------
    public void LoadSavedStage()
    {
        StageIndexNow = LHStageManager.LastStageIndex;
        LoadStage(StageIndexNow, null);
    }
    void LoadStage(int stageIndex, System.Action onLoadFinished)
    {
        ResetGame();
        UnitManager.RemoveAllUnit();
        GridPreFab.ResetGridSystem();

        Debug.Log("LoadStage()\nPlatform : "+ Application.platform);

        if (Application.platform == RuntimePlatform.Android || 
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Here the load is asynchronous and the finishing steps run in the callback, so
            // GameState stays Clear until the file arrives and FixedUpdate never tests an empty
            // grid.
            StartCoroutine(LoadFromAndroid(stageIndex, () =>
            {
                    GridPreFab.ResetGridSystem();
                    GridPreFab.CheckAllUnitComplete();
                    GridPreFab.ShowDisableBlocks(false);

                    if (null != onLoadFinished) { onLoadFinished(); }
                    GameState = eGameState.Playing;
            }));
        }
        else
        {
            // For stage 3 this builds streamingAssetsPath + "/Stage_3.cpd".
            string filePath = Application.streamingAssetsPath;
            filePath += "/Stage_";
            filePath += stageIndex.ToString();
            filePath += ".cpd";
            
            Debug.Log("LoadStage() - file path :\n" + filePath);

            DataHandler.LoadFromFile(filePath, GridPreFab.PickingPlane, MainCamera);
            GridPreFab.ResetGridSystem();
            GridPreFab.CheckAllUnitComplete();
            GridPreFab.ShowDisableBlocks(false);

            if (null != onLoadFinished) { onLoadFinished(); }
            GameState = eGameState.Playing;
        }

    }
    IEnumerator LoadFromAndroid(int stageIndex, System.Action callback)
    {
        string path = string.Empty;

        path = Application.streamingAssetsPath;
        path += "/Stage_";
        path += stageIndex.ToString();
        path += ".cpd";

        Debug.Log("LoadFromAndroid() - file path :\n" + path);

        WWW wwwFile = new WWW(path);
        // Yielding on the WWW suspends the coroutine until the download finishes, so bytes is
        // complete on the next line.
        yield return wwwFile;

        DataHandler.LoadFromWWW(wwwFile.bytes, GridPreFab.PickingPlane, MainCamera);

        // The callback runs one frame after the data is parsed into the grid.
        yield return null;
        callback();
        yield return null;
    }
    public void GoToNextStage(System.Action onLoadFinished)
    {
        StageIndexNow ++;
        // Wraps forward: with StageIndexMax 20, stage 20 goes to 1.
        if (StageIndexMax < StageIndexNow) { StageIndexNow = 1; }

        LoadStage(StageIndexNow, onLoadFinished);
    }
    public void GoToPrevStage(System.Action onLoadFinished)
    {
        StageIndexNow --;
        // Wraps backward: stage 1 goes to StageIndexMax.
        if (StageIndexNow < 1) { StageIndexNow = StageIndexMax; }

        LoadStage(StageIndexNow, onLoadFinished);
    }
    public void GoToStage(System.Action onLoadFinished, int stageIndex)
    {
        // An out-of-range index logs and returns without loading, and onLoadFinished is never
        // called.
        if (stageIndex < 1 || StageIndexMax < stageIndex)
        {
            Debug.LogError("wrong stage index \n" + stageIndex);
            return;
        }
        StageIndexNow = stageIndex;
        LoadStage(stageIndex, onLoadFinished);
    }
    IEnumerator OnGameClear()
    {
        LHStageInfo _info = new LHStageInfo();
        _info.Index = StageIndexNow; _info.IsClear = true;
        // Progress is saved before the delay, so it survives even if the player leaves during the
        // wait.
        StageManager.SetAndSaveStageInfo(_info);

        UserInput.Block(true);
        InGameUI.ShowMenuAndStageIndex(false);

        // Input stays blocked for a second before the touch prompt appears; ResetGame hides the
        // prompt again on the next load.
        yield return new WaitForSeconds(1.0f);
        Debug.Log("OnGameClear()\nWaitForSeconds(1.0f)");
        InGameUI.TouchToNextStage.SetActive(true);

        yield return null;
    }
    //--------------------------------------------------------
    void CheckShortcutKeys()
    {
    }
    public void ResetStageInfoAll()
    {
        StageManager.InitializeOneTime(StageIndexMax);
    }
    public void ClearStageInfoAll()
    {
        StageManager.GameClearAllDebug(StageIndexMax);
    }
}
