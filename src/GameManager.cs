/*
 * Coordinates the app's screens and mini-game environments. Awake finds every canvas and
 * environment manager on its GameObject and applies the saved graphics quality. Start fits the
 * camera to the screen and shows the start screen. ShowCanvas records the mode in CurCanvasMode
 * and starts CameraMoving, which slides the camera and then either shows the home canvas or calls
 * the chosen game's ReadyToGame. FinishGame and the touch callbacks go to the environment that
 * matches CurCanvasMode, and graphics quality is kept under one PlayerPrefs key.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GoogleAdsManager GoogleAdsMgr;
    public SoundManager SoundMgr;

    public GameObject StartCanvasObj;
    public GameObject InfoCanvasObj;
    public GameObject HomeCanvasObj;
    public GameObject GameCanvasObj;

    public GameObject StartEnvironmentObj;
    public GameObject PiggyEnvironmentObj;

    public GameObject CardGameEnvironmentObj;
    public GameObject RunningGameEnvironmentObj;
    public GameObject PushWallGameEnvironmentObj;
    public GameObject GiftGameEnvironmentObj;
    public GameObject ChickenEnvironmentObj;

    public PiggyManager StartPiggyMgr;

    /// <summary>
    /// Decides which environment FinishGame, CameraMoving and OnTouchPiggy talk to; it is set by
    /// ShowCanvas and by FinishRunForwardToStart.
    /// </summary>
    private CanvasMode CurCanvasMode;

    private StartCanvasManager StartCanvasMgr;
    private InformationCanvasManager InfoCanvasMgr;
    private HomeCanvasManager HomeCanvasMgr;
    private GameCanvasManager GameCanvasMgr;

    private PiggyEnvironmentManager PiggyEnvironmentMgr;

    private CardEnvironmentManager CardEnvironmentMgr;
    private RunningEnvironmentManager RunningEnvironmentMgr;
    private GiftEnvironmentManager GiftEnvironmentMgr;
    private PushWallEnvironmentManger PushWallEnvironmentMgr;
    private ChickenEnvironmentManager ChickenEnvironmentMgr;

    private void Awake()
    {
        // Each inspector object must carry the matching component, because GetComponent returns
        // null when it is missing and the field then fails at its first use.
        StartCanvasMgr = StartCanvasObj.GetComponent<StartCanvasManager>();
        InfoCanvasMgr = InfoCanvasObj.GetComponent<InformationCanvasManager>();
        HomeCanvasMgr = HomeCanvasObj.GetComponent<HomeCanvasManager>();
        GameCanvasMgr = GameCanvasObj.GetComponent<GameCanvasManager>();

        PiggyEnvironmentMgr = PiggyEnvironmentObj.GetComponent<PiggyEnvironmentManager>();

        CardEnvironmentMgr = CardGameEnvironmentObj.GetComponent<CardEnvironmentManager>();
        RunningEnvironmentMgr = RunningGameEnvironmentObj.GetComponent<RunningEnvironmentManager>();
        PushWallEnvironmentMgr = PushWallGameEnvironmentObj.GetComponent<PushWallEnvironmentManger>();
        GiftEnvironmentMgr = GiftGameEnvironmentObj.GetComponent<GiftEnvironmentManager>();
        ChickenEnvironmentMgr = ChickenEnvironmentObj.GetComponent<ChickenEnvironmentManager>();

        // Runs in Awake so the saved quality level is already in effect by Start and the first
        // frame.
        UpdateQuality();
    }

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Width over height; the cast avoids integer division, so 1920/1080 gives 1.78 rather than
        // 1.
        float ScreenRatio = (float)Screen.width / Screen.height;

        // Wider screens get a narrower vertical field of view: 2340x1080 (2.17) gives 35,
        // 1920x1080 (1.78) gives 40, and 1024x768 (1.33) or any portrait screen gives 45.
        if (ScreenRatio >= 2.0f)
        {
            Camera.main.fieldOfView = 35.0f;
        }
        else if (ScreenRatio <= 1.6f)
        {
            Camera.main.fieldOfView = 45.0f;
        }
        else
        {
            Camera.main.fieldOfView = 40.0f;
        }

        // The integer overload of Random.Range excludes the upper bound, so the index is 0 to 19.
        int nStartPiggyIdx = Random.Range(0, 20);
        StartPiggyMgr.SetPiggy(nStartPiggyIdx);
        StartPiggyMgr.ShowAnimation(AnimationMode.Idle);

        // The piggy environment and the info canvas stay hidden until FinishRunForwardToStart
        // swaps them in.
        PiggyEnvironmentObj.SetActive(false);

        InfoCanvasObj.SetActive(false);

        ShowCanvas(CanvasMode.Start);
    }

    public void ShowCanvas(CanvasMode Mode)
    {
        // Going from the start screen to Home does not switch canvases here. The start piggy's run
        // plays instead, and FinishRunForwardToStart does the swap and sets CurCanvasMode to Home.
        if (CurCanvasMode == CanvasMode.Start && Mode == CanvasMode.Home)
        {
            StartPiggyMgr.RunForwardToStart();
            return;
        }

        StartCanvasObj.SetActive(false);
        HomeCanvasObj.SetActive(false);
        GameCanvasObj.SetActive(false);

        // Home UI is hidden even when the new mode is Home; CameraMoving shows it again once the
        // camera arrives.
        HomeCanvasMgr.HideUI();

        CurCanvasMode = Mode;

        // Every mode except None and Start is finished by CameraMoving. It is started by name, so
        // renaming that method breaks this call without a compile error.
        if (CurCanvasMode != CanvasMode.None && CurCanvasMode != CanvasMode.Start)
        {
            StartCoroutine("CameraMoving");
        }

        // Show Canvas
        switch (CurCanvasMode)
        {
            // Only Start is shown directly. Home appears from CameraMoving, and game canvases
            // appear through ShowGameCanvas.
            case CanvasMode.Start:
                StartCanvasObj.SetActive(true);
                StartCanvasMgr.ShowStartText();
                break;
        }
    }

    /// <summary>
    /// Called by an environment when its ready animation ends, as GiftEnvironmentManager does after
    /// dropping the boxes; it passes the mode set by the last ShowCanvas.
    /// </summary>
    public void ShowGameCanvas()
    {
        GameCanvasObj.SetActive(true);
        GameCanvasMgr.SetUI(CurCanvasMode);
    }

    /// <summary>
    /// Completes the Start to Home switch that ShowCanvas put off. It replaces the start
    /// environment with the piggy environment, shows the info and home canvases, and is the only
    /// place here that shows the banner ad.
    /// </summary>
    public void FinishRunForwardToStart()
    {
        InfoCanvasObj.SetActive(true);

        StartEnvironmentObj.SetActive(false);
        PiggyEnvironmentObj.SetActive(true);

        StartCanvasObj.SetActive(false);
        HomeCanvasObj.SetActive(true);
        HomeCanvasMgr.ShowCanvasAnimation(true);
        CurCanvasMode = CanvasMode.Home;

        GoogleAdsMgr.ShowBannerAD(true);
    }

    /// <summary>
    /// The sound plays in every mode, but the touch reaches the piggy environment only on the home
    /// screen.
    /// </summary>
    public void OnTouchPiggy(int nPlayerIdx)
    {
        SoundMgr.PlayPiggySound();

        if (CurCanvasMode == CanvasMode.Home)
        {
            PiggyEnvironmentMgr.OnTouchPiggy(nPlayerIdx);
        }
    }

    public void HidePiggyName(int nPlayerIdx)
    {
        InfoCanvasMgr.HidePiggyName(nPlayerIdx);
    }

    public void HideGift(int nPlayerIdx)
    {
        GiftEnvironmentMgr.HideGift(nPlayerIdx);
    }

    /// <summary>
    /// Modes without a game, such as Home or Start, match no case and nothing happens.
    /// </summary>
    public void FinishGame()
    {
        switch (CurCanvasMode)
        {
            case CanvasMode.CardGame:
                CardEnvironmentMgr.FinishGame();
                break;

            case CanvasMode.RunningGame:
                RunningEnvironmentMgr.FinishGame();
                break;

            case CanvasMode.PushWallGame:
                PushWallEnvironmentMgr.FinishGame();
                break;

            case CanvasMode.GiftGame:
                GiftEnvironmentMgr.FinishGame();
                break;

            case CanvasMode.ChickenGame:
                ChickenEnvironmentMgr.FinishGame();
                break;
        }
    }

    private IEnumerator CameraMoving()
    {
        // Set target CameraX position
        float fTargetXPos = 0.0f;

        if (CurCanvasMode != CanvasMode.Home)
        {
            fTargetXPos = PiggyEnvironmentMgr.GetCameraXPosition();
        }

        int nPlayerNumber = PiggyEnvironmentMgr.GetPlayerNumber();
        // With a player count of 10 the camera does not move, and the coroutine goes straight to
        // showing the canvas or readying the game.
        if (nPlayerNumber != 10)
        {
            // Steps of 0.05 are less than twice the 0.1 tolerance, so the camera cannot jump past
            // the stop window. From x = 0 toward 2, the 38th step reaches 1.9, which is within
            // 0.1, and the camera is snapped to 2.
            float fCameraMoveFactor = 0.05f;
            // Captured before the loop, so the final snap sets the exact target x and also
            // restores the starting y and z.
            Vector3 vctCameraPos = Camera.main.transform.position;

            // 플레이어수에 따라서 다른 카메라 X좌표로 이동해야 함.

            if (fTargetXPos < vctCameraPos.x)
            {
                fCameraMoveFactor *= -1;
            }

            while (true)
            {
                Camera.main.transform.position += new Vector3(fCameraMoveFactor, 0, 0);
                // A 0.001 s wait still resumes no sooner than the next frame, so the speed is in
                // effect 0.05 units per frame.
                yield return YieldInstructionCache.WaitForSeconds(0.001f);

                if (Mathf.Abs(Camera.main.transform.position.x - fTargetXPos) <= 0.1f)
                {
                    vctCameraPos.x = fTargetXPos;
                    Camera.main.transform.position = vctCameraPos;
                    break;
                }
            }
        }

        // For Home the canvas fades in after the move; each game mode hands over to its
        // environment's ReadyToGame, and any other mode does nothing.
        if (CurCanvasMode == CanvasMode.Home)
        {
            HomeCanvasObj.SetActive(true);
            HomeCanvasMgr.ShowCanvasAnimation(false);
        }
        else
        {
            switch (CurCanvasMode)
            {
                case CanvasMode.CardGame:
                    CardEnvironmentMgr.ReadyToGame();
                    break;

                case CanvasMode.RunningGame:
                    RunningEnvironmentMgr.ReadyToGame();
                    break;

                case CanvasMode.PushWallGame:
                    PushWallEnvironmentMgr.ReadyToGame();
                    break;

                case CanvasMode.GiftGame:
                    GiftEnvironmentMgr.ReadyToGame();
                    break;

                case CanvasMode.ChickenGame:
                    ChickenEnvironmentMgr.ReadyToGame();
                    break;
            }
        }

        yield return null;
    }

    public void SetQuality(GraphicQuality quality)
    {
        // Saved levels are 0, 2 and 3; level 1 is never written.
        int nQualityLevel = 0;

        switch (quality)
        {
            case GraphicQuality.Low:
                nQualityLevel = 0;
                break;

            case GraphicQuality.Medium:
                nQualityLevel = 2;
                break;

            case GraphicQuality.High:
                nQualityLevel = 3;
                break;
        }

        // Only saves the choice; UpdateQuality must run for it to take effect.
        PlayerPrefs.SetInt("GraphicQuality", nQualityLevel);
    }

    public GraphicQuality GetQuality()
    {
        // With no saved value Medium is reported, and a stored number other than 0, 2 or 3 also
        // gives Medium.
        if (!PlayerPrefs.HasKey("GraphicQuality"))
            return GraphicQuality.Medium;

        int nQualityLevel = PlayerPrefs.GetInt("GraphicQuality");

        GraphicQuality retVal = GraphicQuality.Medium;

        switch (nQualityLevel)
        {
            case 0:
                retVal = GraphicQuality.Low;
                break;

            case 2:
                retVal = GraphicQuality.Medium;
                break;

            case 3:
                retVal = GraphicQuality.High;
                break;
        }

        return retVal;
    }

    public void UpdateQuality()
    {
        // With no saved choice, the project's current quality level is left as it is.
        if (!PlayerPrefs.HasKey("GraphicQuality"))
            return;

        var quality = GetQuality();

        int nQualityLevel = 2;

        switch (quality)
        {
            case GraphicQuality.Low:
                nQualityLevel = 0;
                break;

            case GraphicQuality.Medium:
                nQualityLevel = 2;
                break;

            case GraphicQuality.High:
                nQualityLevel = 3;
                break;
        }
        // The true argument makes expensive changes, such as anti-aliasing, apply right away.
        QualitySettings.SetQualityLevel(nQualityLevel, true);
    }
}
