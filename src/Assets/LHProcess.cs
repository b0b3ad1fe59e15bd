/*
 * Bootstraps the app. Awake publishes the static Instance and finds the sibling game manager.
 * Start builds the floor grid, logs how long that took, then sets up editor mode or game mode.
 * Editor mode shows the debug GUI and the four folding panels and disables the game manager. Game
 * mode hides the panels, enables, initializes and resets the game manager, loads the saved stage
 * and starts music. Update polls hardware keys every frame to open the exit or in-game menu.
 */
using UnityEngine;

public class LHProcess : MonoBehaviour 
{
    public enum eExecMode
    {
        Editor,
        Game,
    }
    public eExecMode ExecuteMode;

    public int GridSize = 10;
    public bool IsDevBuild;

    public LHGridPreFab Floor;
    public LHUIFolding TopUIFold;
    public LHUIFolding LeftUIFold;
    public LHUIFolding RightUIFold;
    public LHUIFolding BottomUIFold;

    LHGameManager GameManager;

    public LHScreenDebug ScreenDebug;
    public string BuildNumberManual;

    /// <summary>
    /// LHScreenDebug.Awake reads this, so it is null there if that Awake runs before this one.
    /// </summary>
    public static LHProcess Instance;

    void Awake()
    {
        Instance    = this;
        GameManager = GetComponent<LHGameManager>();
    }
    void Start()
    {
        Application.targetFrameRate = 0;
        // With vSync off, targetFrameRate rather than the display refresh governs frame pacing.
        QualitySettings.vSyncCount = 0;

        //--------------
        float loadTime = Time.realtimeSinceStartup;
        // realtimeSinceStartup ignores timeScale, so the logged difference is wall-clock seconds
        // spent building the grid.
        Floor.InitializeGrid(GridSize);
        Debug.Log("Floor.InitializeGrid()\nLoad Time : " + (Time.realtimeSinceStartup - loadTime));
        //--------------
        loadTime = Time.realtimeSinceStartup;

        CheckPlatform();

        // The inspector value picks the setup; the setup methods write it back, and the debug
        // panel calls them to switch modes at runtime.
        if (eExecMode.Editor == ExecuteMode)
        {
            SetUpEditorMode();
        }
        else if (eExecMode.Game == ExecuteMode)
        {
            SetUpGameMode();
        }
    }
    void Update()
    {
        CheckButtonInputs();
    }
    void CheckPlatform()
    {
    }
    public void SetUpGameMode()
    {
        ScreenDebug.FullGUI = eTestGUI.Hide;
        
        TopUIFold.gameObject.SetActive(false);
        LeftUIFold.gameObject.SetActive(false);
        RightUIFold.gameObject.SetActive(false);
        BottomUIFold.gameObject.SetActive(false);

        // Order matters: the manager is enabled so FixedUpdate runs, Initialize sets the iso
        // camera, then reset precedes loading the saved stage.
        GameManager.enabled = true;
        GameManager.Initialize();
        GameManager.ResetGame();
        GameManager.LoadSavedStage();
        GameManager.InGameUI.gameObject.SetActive(true);

        GameManager.InGameUI.SetBuildNumber(BuildNumberManual);

        LHUnitySoundPlayer.Instance.PlayBGM();

        ExecuteMode = eExecMode.Game;
    }
    public void SetUpEditorMode()
    {
        ScreenDebug.IsShowDebug = true;
        ScreenDebug.FullGUI = eTestGUI.Show;

        TopUIFold.gameObject.SetActive(true);
        LeftUIFold.gameObject.SetActive(true);
        RightUIFold.gameObject.SetActive(true);
        BottomUIFold.gameObject.SetActive(true);

        TopUIFold.Fold(eUIFolidingState.ShowOut);
        LeftUIFold.Fold(eUIFolidingState.ShowOut);
        RightUIFold.Fold(eUIFolidingState.ShowOut);
        BottomUIFold.Fold(eUIFolidingState.FoldingIn);

        GameManager.InGameUI.gameObject.SetActive(false);
        // Disabling the manager stops its FixedUpdate, so stage completion is not checked while
        // editing.
        GameManager.enabled = false;

        ExecuteMode = eExecMode.Editor;
    }
    //--------------------------------------------------------
    void CheckButtonInputs()
    {
        // Android, Windows and the default branch behave the same; on iPhone, Escape or Home only
        // plays the click sound.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                {
                    // Because of the else-if, Menu is handled only on a frame where neither Escape
                    // nor Home was pressed.
                    if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown(KeyCode.Home)))
                    {
                        LHUnitySoundPlayer.Instance.PlayMenuClick();
                        LHUIInGame.Instance.ExitMenu.ToggleOnOff();
                    }
                    else if(Input.GetKeyDown(KeyCode.Menu))
                    {
                        LHUIInGame.Instance.OnClickMenu();
                    }
                }
                break;
            case RuntimePlatform.IPhonePlayer:
                {
                    if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown(KeyCode.Home)))
                    {
                        LHUnitySoundPlayer.Instance.PlayMenuClick();
                    }
                    else if (Input.GetKeyDown(KeyCode.Menu))
                    {
                        LHUIInGame.Instance.OnClickMenu();
                    }
                }
                break;
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                {
                    if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown(KeyCode.Home)))
                    {
                        LHUnitySoundPlayer.Instance.PlayMenuClick();
                        LHUIInGame.Instance.ExitMenu.ToggleOnOff();
                    }
                    else if (Input.GetKeyDown(KeyCode.Menu))
                    {
                        LHUIInGame.Instance.OnClickMenu();
                    }
                }
                break;
            default:
                {
                    if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown(KeyCode.Home)))
                    {
                        LHUnitySoundPlayer.Instance.PlayMenuClick();
                        LHUIInGame.Instance.ExitMenu.ToggleOnOff();
                    }
                    else if (Input.GetKeyDown(KeyCode.Menu))
                    {
                        LHUIInGame.Instance.OnClickMenu();
                    }
                }
                break;
        }
    }
}
