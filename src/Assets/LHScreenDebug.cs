/*
 * Draws an on-screen debug panel with immediate-mode GUI. When shown, a row of bottom buttons
 * steps stages, toggles the grid, cycles camera modes, swaps editor and game mode, and clears or
 * resets saved progress. A box also shows camera, input and stage readouts. When hidden, only a
 * Show button remains. The back-quote key toggles whether anything is drawn at all, and dev builds
 * start with it on.
 */
using UnityEngine;

public enum eTestGUI
{
    Show,
    Hide,
}
public class LHScreenDebug : MonoBehaviour 
{
    public eTestGUI         FullGUI;

    public LHCamera         MainCamera;
    public LHGridPreFab     GridPreFab;
    public LHUserInput      UserInput;
    public LHTopUI          TopUI;
    public LHScreenEffect   screenEffect;
    public LHGameManager    GameManager;
    public LHProcess        AppProcess;

    public bool IsShowDebug;

    Vector2     DebugGUIOri = new Vector2(0.0f, 540.0f);

    void Awake()
    {
        // Relies on LHProcess.Instance already being set by LHProcess.Awake.
        if (LHProcess.Instance.IsDevBuild)
        {
            IsShowDebug = true;
        }
    }
    void Start()
    {
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.BackQuote)) { IsShowDebug = !IsShowDebug; }
    }
    void OnGUI()
    {
        // This gates all drawing, including the Show button, so while it is false only the
        // back-quote key brings the panel back.
        if (false == IsShowDebug) { return; }

        int guiHeight = Screen.height;
        DebugGUIOri.y = guiHeight - 100;

        switch (FullGUI)
        {
            case eTestGUI.Show:
                {
                    #region - DrawGUI -
                    // GUI.Button returns true only during the event in which it is clicked, so
                    // each action fires once per click.
                    if (GUI.Button(new Rect(Screen.width - 50, 0, 50, 50), "Hide"))
                    {
                        FullGUI = eTestGUI.Hide;
                    }

                    // The bottom-row buttons are 100x50 each, laid out at x = 100, 200 … 700 along
                    // the bottom 50 pixels.
                    if (GUI.Button(new Rect( 100, Screen.height - 50, 100, 50), "PrevStage"))
                    {
                        GameManager.GoToPrevStage(null);
                    }

                    if (GUI.Button(new Rect( 200, Screen.height - 50, 100, 50), "ToggleGrid"))
                    {
                        TopUI.ToggleGridShow();
                    }
                    if (GUI.Button(new Rect(300, Screen.height - 50, 100, 50), "Camera\n" + MainCamera.m_NowMode))
                    {
                        // Cycles to the next camera enum value and wraps to Perspective on
                        // reaching Max. The current view is saved before switching so it can be
                        // restored later.
                        eCameraMode nextCam = (eCameraMode)((int)MainCamera.m_NowMode + 1);
                        if (eCameraMode.Max == nextCam)
                        {
                            nextCam = eCameraMode.Perspective;
                        }
                        MainCamera.SaveNowCameraInfo();
                        MainCamera.ChangeCamera(nextCam);
                    }

                    if (GUI.Button(new Rect(400, Screen.height - 50, 100, 50), "ExecMode\n" + AppProcess.ExecuteMode))
                    {
                        // Switches to the opposite mode; each setup method updates ExecuteMode, so
                        // the label follows.
                        if (LHProcess.eExecMode.Editor == AppProcess.ExecuteMode)
                        {
                            AppProcess.SetUpGameMode();
                        }
                        else
                        {
                            AppProcess.SetUpEditorMode();
                        }
                    }
                    if (GUI.Button(new Rect(500, Screen.height - 50, 100, 50), "ClearAll\nStageInfo"))
                    {
                        // ClearAll marks every stage cleared and ResetAll marks every stage
                        // uncleared; both set the saved last stage back to 1.
                        GameManager.ClearStageInfoAll();
                    }
                    if (GUI.Button(new Rect(600, Screen.height - 50, 100, 50), "ResetAll\nStageInfo"))
                    {
                        GameManager.ResetStageInfoAll();
                    }


                    if (GUI.Button(new Rect(700, Screen.height - 50, 100, 50), "NextStage"))
                    {
                        GameManager.GoToNextStage(null);
                    }

                    string debugMessage = "CameraPos : " + MainCamera.transform.position.x.ToString("N2")
                                          + "/" + MainCamera.transform.position.y.ToString("N2")
                                          + "/" + MainCamera.transform.position.z.ToString("N2");
                                 // Always reports the InGameIso camera's orthographic size,
                                 // whichever mode is active.
                                 debugMessage += "\nCameraZoom : " + MainCamera.GetCameraInfo(eCameraMode.InGameIso).OrthographicSize;
                                 debugMessage += "\nScreenRes : " + Screen.width + "x" + Screen.height;
                                 debugMessage += "\nInputMode : " + UserInput.NowInputMode;
                                 debugMessage += "\nStage : " + GameManager.GetStageIndex();
                                 debugMessage += "\nFilaName : " + TopUI.LastLoadedFileName;
                    // GUI.skin.box is the skin's shared style object, so this alignment also
                    // applies to other boxes drawn with it.
                    GUIStyle debugStyle = GUI.skin.box;
                    debugStyle.alignment = TextAnchor.UpperLeft;
                    // The readout box sits in the bottom-right 200x100 corner, beside the button
                    // row.
                    GUI.Box(new Rect(Screen.width - 200, Screen.height - 100, 200, 100), debugMessage, debugStyle);
                    #endregion
                }
                break;
            case eTestGUI.Hide:
                {
                    #region - DrawGUI -
                    if (GUI.Button(new Rect(Screen.width - 50, 0, 50, 50), "Show"))
                    {
                        FullGUI = eTestGUI.Show;
                    }
                    #endregion
                }
                break;
            default:
                {
                }
                break;
        }

    }
}
