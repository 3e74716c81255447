// The scene that Unity would load, built in code with the real classes of src/: every object and
// public field that the scripts use, wired as the Inspector would (shared/SCENE.md). It is built
// under an inactive root, which is then activated, so that every Awake runs before any Start.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code and keeps a reference to every manager that the console host reads or
/// touches. The fields are null until Build returns, because BuildObjects fills them while the root
/// is still inactive.
/// </summary>
public class GameScene
{
    /// <summary>
    /// nMaxPlayer sizes the per-player arrays and loops here, and it bounds GameHost's piggy
    /// command. GetPlayerX's offset of -6.75 centres exactly ten players, so changing this count
    /// means changing that offset too.
    /// </summary>
    public const int nMaxPlayer = 10;

    /// <summary>
    /// Each name becomes one bare AudioClip in SoundMgr.arrEffectSound, in this order, through the
    /// ConvertAll in BuildObjects.
    /// </summary>
    static readonly string[] arrEffectName =
    {
        "Touch", "Piggy01", "Piggy02", "Piggy03", "Piggy04", "Piggy05", "Cry01", "Cry02", "Cry03", "Cry04",
        "Drop", "UIShowing", "Crush", "Card", "CardMoving", "PushWall", "Reset", "Finish",
        "GiftOpening", "GiftExplosion", "GiftEating", "Chicken", "Poo",
    };
    /// <summary>
    /// There is one menu button per label, and this array's length sets the length of
    /// arrMenuBtnObj. GameHost's arrMenuCommand picks those buttons by the same index, so "card"
    /// presses MenuButton01. The two lists must stay in the same order and have the same length.
    /// </summary>
    static readonly string[] arrMenuName = { "카드 뽑기", "달리기", "밀어내기", "선물 열기", "꼬꼬댁" };
    /// <summary>
    /// These become the names of each gift box's gift children. GameHost prints the shown gift by
    /// its object name.
    /// </summary>
    static readonly string[] arrGiftName = { "Cake", "Candy", "Flower" };

    /// <summary>
    /// RootObj is the parent of every object built here. GameHost.Print walks it for visible texts.
    /// </summary>
    public GameObject RootObj;
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public StartCanvasManager StartCanvasMgr;
    public InformationCanvasManager InfoCanvasMgr;
    public HomeCanvasManager HomeCanvasMgr;
    public GameCanvasManager GameCanvasMgr;
    public PiggyEnvironmentManager PiggyEnvironmentMgr;
    public CardEnvironmentManager CardEnvironmentMgr;
    public RunningEnvironmentManager RunningEnvironmentMgr;
    public PushWallEnvironmentManger PushWallEnvironmentMgr;
    public GiftEnvironmentManager GiftEnvironmentMgr;
    public ChickenEnvironmentManager ChickenEnvironmentMgr;
    public PiggyManager StartPiggyMgr;
    /// <summary>
    /// These are indexed by player index 0 to 9, the same index used by GetPlayerX and by every
    /// per-player array on the environment managers.
    /// </summary>
    public PiggyManager[] arrPiggyMgr = new PiggyManager[nMaxPlayer];
    public CardManager[] arrCardMgr = new CardManager[nMaxPlayer];
    public GiftManager[] arrGiftMgr = new GiftManager[nMaxPlayer];

    /// <summary>
    /// Player i's x: the players stand 1.5 apart, centred on x 0.
    /// </summary>
    static float GetPlayerX(int nPlayerIdx)
    {
        // Index 0 gives -6.75, index 4 gives -0.75, index 5 gives 0.75 and index 9 gives 6.75, so
        // the row is symmetric about x 0.
        return -6.75f + 1.5f * nPlayerIdx;
    }

    public static GameScene Build()
    {
        GameScene Scene = new GameScene();
        Scene.RootObj = new GameObject("Scene");
        // While the root is inactive, AddComponent enables no behaviour, so no Awake runs before
        // the wiring below assigns its fields. SetActive(true) then walks the whole tree calling
        // Awake and OnEnable, and Start waits for the host's first RunFrame. Building under an
        // active root would run each Awake with unset references.
        Scene.RootObj.SetActive(false);
        Scene.BuildObjects();
        Scene.RootObj.SetActive(true);
        return Scene;
    }

    void BuildObjects()
    {
        // The host prints Camera.main's x each screen.
        NewObj("Main Camera", RootObj, new Vector3(0, 5, -10)).AddComponent<Camera>();

        GameMgr = NewObj("GameManager", RootObj).AddComponent<GameManager>();
        // GoogleAdsManager gets its own object under the root, not a child of GameManager. Only
        // GameManager holds a reference to it.
        GameMgr.GoogleAdsMgr = NewObj("GoogleAdsManager", RootObj).AddComponent<GoogleAdsManager>();

        GameObject SoundObj = NewObj("SoundManager", RootObj);
        SoundMgr = SoundObj.AddComponent<SoundManager>();
        // Both AudioSources are added next to SoundManager before activation, so they are already
        // present when its Awake runs.
        SoundObj.AddComponent<AudioSource>();
        SoundObj.AddComponent<AudioSource>();
        SoundMgr.arrBGM = new[] { new AudioClip { name = "BGM01" }, new AudioClip { name = "BGM02" } };
        SoundMgr.arrEffectSound = System.Array.ConvertAll(arrEffectName, strName => new AudioClip { name = strName });
        GameMgr.SoundMgr = SoundMgr;

        // The order matters. The canvas managers must exist before the environments reference
        // them, and PiggyEnvironmentMgr is set in BuildStartAndPiggyEnvironments before
        // SetSharedFields copies it into each game environment. Swapping these calls would wire
        // nulls.
        BuildCanvases();
        BuildStartAndPiggyEnvironments();
        BuildGameEnvironments();
    }

    void BuildCanvases()
    {
        GameObject StartCanvasObj = NewObj("StartCanvas", RootObj);
        StartCanvasMgr = StartCanvasObj.AddComponent<StartCanvasManager>();
        StartCanvasMgr.GameMgr = GameMgr;
        StartCanvasMgr.SoundMgr = SoundMgr;
        StartCanvasMgr.StartText = NewText("StartText", StartCanvasObj, "화면을 터치하세요");
        GameMgr.StartCanvasObj = StartCanvasObj;

        GameObject InfoCanvasObj = NewObj("InformationCanvas", RootObj);
        // Only the information canvas gets a RectTransform, sized 1920 by 1080.
        InfoCanvasObj.AddComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        InfoCanvasMgr = InfoCanvasObj.AddComponent<InformationCanvasManager>();
        InfoCanvasMgr.GameMgr = GameMgr;
        InfoCanvasMgr.SoundMgr = SoundMgr;
        // Only the parent is kept in a field. The ten PlayerText objects below it are its children
        // in player order, PlayerText01 to PlayerText10.
        InfoCanvasMgr.PlayerTextParentObj = NewObj("PlayerTexts", InfoCanvasObj);
        for (int nIdx = 0; nIdx < nMaxPlayer; nIdx++)
            NewText("PlayerText" + (nIdx + 1).ToString("00"), InfoCanvasMgr.PlayerTextParentObj, "");
        // The quality button is built with an empty label. GameHost's "quality" command clicks it
        // only while it is active and its Button is enabled.
        InfoCanvasMgr.GraphicQualityButtonObj = NewButton("GraphicQualityButton", InfoCanvasObj, "");
        InfoCanvasMgr.ResultPanelObj = NewObj("ResultPanel", InfoCanvasObj);
        InfoCanvasMgr.ResultBGImage = NewObj("ResultBG", InfoCanvasMgr.ResultPanelObj).AddComponent<Image>();
        // Three texts in a fixed order: a heading, an empty line filled later, and the return
        // hint.
        InfoCanvasMgr.arrResultText = new[]
        {
            NewText("ResultText01", InfoCanvasMgr.ResultPanelObj, "당첨!"),
            NewText("ResultText02", InfoCanvasMgr.ResultPanelObj, ""),
            NewText("ResultText03", InfoCanvasMgr.ResultPanelObj, "화면을 터치하면 홈으로 돌아갑니다"),
        };
        GameMgr.InfoCanvasObj = InfoCanvasObj;

        GameObject HomeCanvasObj = NewObj("HomeCanvas", RootObj);
        HomeCanvasMgr = HomeCanvasObj.AddComponent<HomeCanvasManager>();
        HomeCanvasMgr.GameMgr = GameMgr;
        HomeCanvasMgr.SoundMgr = SoundMgr;
        HomeCanvasMgr.InfoCanvasMgr = InfoCanvasMgr;
        GameObject PlayerNumberLabelObj = NewText("PlayerNumberLabel", HomeCanvasObj, "플레이어 수").gameObject;
        GameObject SubtractButtonObj = NewButton("SubtractPlayerButton", HomeCanvasObj, "-");
        HomeCanvasMgr.PlayerNumText = NewText("PlayerNumText", HomeCanvasObj, "");
        GameObject AddButtonObj = NewButton("AddPlayerButton", HomeCanvasObj, "+");
        // The order is label, minus button, number text, plus button. GameHost's minus and plus
        // commands click indexes 1 and 3, so this order must stay.
        HomeCanvasMgr.arrPlayerNumberObj = new[] { PlayerNumberLabelObj, SubtractButtonObj, HomeCanvasMgr.PlayerNumText.gameObject, AddButtonObj };
        HomeCanvasMgr.arrMenuBtnObj = new GameObject[arrMenuName.Length];
        for (int nIdx = 0; nIdx < arrMenuName.Length; nIdx++)
            HomeCanvasMgr.arrMenuBtnObj[nIdx] = NewButton("MenuButton" + (nIdx + 1).ToString("00"), HomeCanvasObj, arrMenuName[nIdx]);
        HomeCanvasMgr.ChangePiggyText = NewText("ChangePiggyText", HomeCanvasObj, "돼지를 터치하면 종류가 바뀝니다");
        GameMgr.HomeCanvasObj = HomeCanvasObj;

        GameObject GameCanvasObj = NewObj("GameCanvas", RootObj);
        GameCanvasMgr = GameCanvasObj.AddComponent<GameCanvasManager>();
        GameCanvasMgr.SoundMgr = SoundMgr;
        GameCanvasMgr.GameRuleText = NewText("GameRuleText", GameCanvasObj, "");
        GameObject ResetButtonObj = NewButton("ResetButton", GameCanvasObj, "다시 뽑기");
        GameObject StartButtonObj = NewButton("StartButton", GameCanvasObj, "시작");
        // Index 0 is reset and 1 is start, which is what GameHost's reset and start commands
        // click. arrBtnIconImage follows the same order, one Icon child per button.
        GameCanvasMgr.arrButton = new[] { ResetButtonObj.GetComponent<Button>(), StartButtonObj.GetComponent<Button>() };
        GameCanvasMgr.arrBtnIconImage = new[]
        {
            NewObj("Icon", ResetButtonObj).AddComponent<Image>(),
            NewObj("Icon", StartButtonObj).AddComponent<Image>(),
        };
        GameCanvasMgr.ResetInfoText = NewText("ResetInfoText", GameCanvasObj, "");
        GameMgr.GameCanvasObj = GameCanvasObj;
    }

    void BuildStartAndPiggyEnvironments()
    {
        GameObject StartEnvironmentObj = NewObj("StartEnvironment", RootObj);
        // The start-screen pig is a full pig built like the players' pigs but on its own, with
        // player index 0. It is not in arrPiggyMgr, so GameHost never prints or touches it.
        StartPiggyMgr = NewPiggy("StartPiggy", StartEnvironmentObj, new Vector3(0, 1, 3.5f), 0);
        // This show particle is built without auto-deactivation, unlike the per-player show and
        // hide particles below.
        StartCanvasMgr.ShowParticleSys = NewParticle("ShowParticle", StartEnvironmentObj, new Vector3(0, 1, 3.5f), false);
        GameMgr.StartEnvironmentObj = StartEnvironmentObj;
        GameMgr.StartPiggyMgr = StartPiggyMgr;

        GameObject PiggyEnvironmentObj = NewObj("PiggyEnvironment", RootObj);
        PiggyEnvironmentMgr = PiggyEnvironmentObj.AddComponent<PiggyEnvironmentManager>();
        PiggyEnvironmentMgr.SoundMgr = SoundMgr;
        PiggyEnvironmentMgr.InfoCanvasMgr = InfoCanvasMgr;
        PiggyEnvironmentMgr.arrShowParticleSys = new ParticleSystem[nMaxPlayer];
        PiggyEnvironmentMgr.arrHideParticleSys = new ParticleSystem[nMaxPlayer];
        for (int nIdx = 0; nIdx < nMaxPlayer; nIdx++)
        {
            Vector3 vctPos = new Vector3(GetPlayerX(nIdx), 1, 3.5f);
            string strNum = (nIdx + 1).ToString("00");
            // Each player gets a pig plus a show particle and a hide particle at the pig's own
            // position, all under PiggyEnvironment. Both particles switch themselves off when
            // done.
            arrPiggyMgr[nIdx] = NewPiggy("Piggy" + strNum, PiggyEnvironmentObj, vctPos, nIdx);
            PiggyEnvironmentMgr.arrShowParticleSys[nIdx] = NewParticle("ShowParticle" + strNum, PiggyEnvironmentObj, vctPos, true);
            PiggyEnvironmentMgr.arrHideParticleSys[nIdx] = NewParticle("HideParticle" + strNum, PiggyEnvironmentObj, vctPos, true);
        }
        InfoCanvasMgr.PiggyEnvironmentMgr = PiggyEnvironmentMgr;
        HomeCanvasMgr.PiggyEnvironmentMgr = PiggyEnvironmentMgr;
        GameMgr.PiggyEnvironmentObj = PiggyEnvironmentObj;
    }

    /// <summary>
    /// Assembles one pig. A Body holds the renderer groups (5 body-tail, 4 ear, 2 eye, 3 nose, 1
    /// mouth), the CryLook object and 18 costume objects. The four feet are siblings of Body, so
    /// arrPiggyObjExceptFoot, which holds only Body, covers every part except the feet.
    /// </summary>
    PiggyManager NewPiggy(string strName, GameObject ParentObj, Vector3 vctPos, int nPlayerIdx)
    {
        GameObject PiggyObj = NewObj(strName, ParentObj, vctPos);
        PiggyManager PiggyMgr = PiggyObj.AddComponent<PiggyManager>();
        PiggyMgr.nPlayerIdx = nPlayerIdx;
        PiggyMgr.GameMgr = GameMgr;
        PiggyMgr.SoundMgr = SoundMgr;

        GameObject BodyObj = NewObj("Body", PiggyObj);
        PiggyMgr.arrPiggyObjExceptFoot = new[] { BodyObj };
        PiggyMgr.arrBodyTailRenderer = NewRenderers("BodyTail", BodyObj, 5);
        PiggyMgr.arrEarRenderer = NewRenderers("Ear", BodyObj, 4);
        PiggyMgr.arrEyeRenderer = NewRenderers("Eye", BodyObj, 2);
        PiggyMgr.arrNoseRenderer = NewRenderers("Nose", BodyObj, 3);
        PiggyMgr.MouseRenderer = NewRenderers("Mouth", BodyObj, 1)[0];
        // GameHost reports "crying" for a player exactly when this object is active in hierarchy.
        PiggyMgr.CryLookObj = NewObj("CryLook", BodyObj);
        PiggyMgr.arrPiggyCostumeObj = new GameObject[18];
        for (int nIdx = 0; nIdx < PiggyMgr.arrPiggyCostumeObj.Length; nIdx++)
            PiggyMgr.arrPiggyCostumeObj[nIdx] = NewObj("Costume" + (nIdx + 1).ToString("00"), BodyObj);
        PiggyMgr.arrPiggyFootObj = new GameObject[4];
        for (int nIdx = 0; nIdx < PiggyMgr.arrPiggyFootObj.Length; nIdx++)
            PiggyMgr.arrPiggyFootObj[nIdx] = NewObj("Foot" + (nIdx + 1), PiggyObj);
        // The skull particle sits 2 above the pig and switches itself off. The running smoke sits
        // at the pig's origin and does not.
        PiggyMgr.SkullParticleSys = NewParticle("SkullParticle", PiggyObj, new Vector3(0, 2, 0), true);
        PiggyMgr.RunningSmokeParticleSys = NewParticle("RunningSmokeParticle", PiggyObj, Vector3.zero, false);
        return PiggyMgr;
    }

    void BuildGameEnvironments()
    {
        GameObject CardEnvironmentObj = NewObj("CardEnvironment", RootObj);
        CardEnvironmentMgr = CardEnvironmentObj.AddComponent<CardEnvironmentManager>();
        SetSharedFields(CardEnvironmentMgr);
        CardEnvironmentMgr.CardHomeGuideTrans = NewObj("CardHomeGuide", CardEnvironmentObj, new Vector3(0, 3.5f, 2)).transform;
        // There are thirteen face materials, CardFront01 to CardFront13. GameHost.GetCardValue
        // returns a material's index plus one, so the array order is the card value: CardFront05
        // at index 4 reads as 5.
        CardEnvironmentMgr.arrCardFrontMat = new Material[13];
        for (int nIdx = 0; nIdx < CardEnvironmentMgr.arrCardFrontMat.Length; nIdx++)
            CardEnvironmentMgr.arrCardFrontMat[nIdx] = new Material { name = "CardFront" + (nIdx + 1).ToString("00") };

        GameObject RunningEnvironmentObj = NewObj("RunningEnvironment", RootObj);
        RunningEnvironmentMgr = RunningEnvironmentObj.AddComponent<RunningEnvironmentManager>();
        SetSharedFields(RunningEnvironmentMgr);
        RunningEnvironmentMgr.arrObstacleObj = new GameObject[nMaxPlayer];

        // The ground environment is not handed to GameMgr. Only the push-wall manager holds a
        // reference to it.
        GameObject GroundEnvironmentObj = NewObj("GroundEnvironment", RootObj);
        GroundEnvironmentManager GroundEnvironmentMgr = GroundEnvironmentObj.AddComponent<GroundEnvironmentManager>();
        GroundEnvironmentMgr.FrontGroundObj = NewObj("FrontGround", GroundEnvironmentObj, new Vector3(0, -3.5f, 0));
        GroundEnvironmentMgr.FrontGroundObj.transform.localScale = new Vector3(20, 7, 1);

        // The push-wall environment stands at z 100, and its cubes are placed relative to it.
        GameObject PushWallEnvironmentObj = NewObj("PushWallEnvironment", RootObj, new Vector3(0, -4, 100));
        PushWallEnvironmentMgr = PushWallEnvironmentObj.AddComponent<PushWallEnvironmentManger>();
        SetSharedFields(PushWallEnvironmentMgr);
        PushWallEnvironmentMgr.GroundEnvironmentMgr = GroundEnvironmentMgr;
        PushWallEnvironmentMgr.BaseWallObj = NewObj("BaseWall", PushWallEnvironmentObj);
        PushWallEnvironmentMgr.PushWallObj = NewObj("PushWall", PushWallEnvironmentObj);
        PushWallEnvironmentMgr.arrPushWallCubeObj = new GameObject[nMaxPlayer];

        GameObject GiftEnvironmentObj = NewObj("GiftEnvironment", RootObj);
        GiftEnvironmentMgr = GiftEnvironmentObj.AddComponent<GiftEnvironmentManager>();
        SetSharedFields(GiftEnvironmentMgr);

        GameObject ChickenEnvironmentObj = NewObj("ChickenEnvironment", RootObj);
        ChickenEnvironmentMgr = ChickenEnvironmentObj.AddComponent<ChickenEnvironmentManager>();
        SetSharedFields(ChickenEnvironmentMgr);
        // The chicken starts at x 10, outside the players' row, which spans -6.75 to 6.75.
        ChickenEnvironmentMgr.ChickenTrans = NewObj("Chicken", ChickenEnvironmentObj, new Vector3(10, 1, 2)).transform;
        ChickenEnvironmentMgr.arrPooObj = new GameObject[nMaxPlayer];
        ChickenEnvironmentMgr.arrHidePooParticleSys = new ParticleSystem[nMaxPlayer];

        // Every per-player object of each game is placed at that player's x, so index i in any of
        // these arrays belongs to pig i.
        for (int nIdx = 0; nIdx < nMaxPlayer; nIdx++)
        {
            float fPlayerX = GetPlayerX(nIdx);
            string strNum = (nIdx + 1).ToString("00");

            // Cards start at height 6. GameHost counts a card as dealt only below 2.51, so a new
            // card is not reported.
            GameObject CardObj = NewObj("Card" + strNum, CardEnvironmentObj, new Vector3(fPlayerX, 6, 2));
            arrCardMgr[nIdx] = CardObj.AddComponent<CardManager>();
            arrCardMgr[nIdx].SoundMgr = SoundMgr;
            // Front must be added before Back. GameHost reads the face as the first Renderer from
            // GetComponentsInChildren, and the card object itself has none, so the first is Front1
            // while it is active.
            NewRenderers("Front", CardObj, 1);
            NewRenderers("Back", CardObj, 1);

            // Obstacles start at y -1. GameHost reports "obstacle up" above -0.99, so a new
            // obstacle reads as down.
            RunningEnvironmentMgr.arrObstacleObj[nIdx] = NewObj("Obstacle" + strNum, RunningEnvironmentObj, new Vector3(fPlayerX, -1, 8));
            // This crush particle is kept in no field.
            NewParticle("CrushParticle" + strNum, RunningEnvironmentObj, new Vector3(fPlayerX, 1, 8), true);

            // Cube local y starts at 0.5. GameHost reports "guard cube up" only above 0.51.
            PushWallEnvironmentMgr.arrPushWallCubeObj[nIdx] = NewObj("PushWallCube" + strNum, PushWallEnvironmentObj, new Vector3(fPlayerX, 0.5f, 0));

            arrGiftMgr[nIdx] = NewGiftBox("GiftBox" + strNum, GiftEnvironmentObj, new Vector3(fPlayerX, 6, 2));

            // Each poo and its hide particle share a spot at the player's x, 2.5 high.
            ChickenEnvironmentMgr.arrPooObj[nIdx] = NewObj("Poo" + strNum, ChickenEnvironmentObj, new Vector3(fPlayerX, 2.5f, 3.5f));
            ChickenEnvironmentMgr.arrHidePooParticleSys[nIdx] = NewParticle("HidePooParticle" + strNum, ChickenEnvironmentObj, new Vector3(fPlayerX, 2.5f, 3.5f), true);
        }

        // GameMgr gets the root object of each game environment, and GameCanvasMgr below gets
        // their managers.
        GameMgr.CardGameEnvironmentObj = CardEnvironmentObj;
        GameMgr.RunningGameEnvironmentObj = RunningEnvironmentObj;
        GameMgr.PushWallGameEnvironmentObj = PushWallEnvironmentObj;
        GameMgr.GiftGameEnvironmentObj = GiftEnvironmentObj;
        GameMgr.ChickenEnvironmentObj = ChickenEnvironmentObj;

        GameCanvasMgr.CardEnvironmentMgr = CardEnvironmentMgr;
        GameCanvasMgr.RunningEnvironmentMgr = RunningEnvironmentMgr;
        GameCanvasMgr.PushWallEnvironmentMgr = PushWallEnvironmentMgr;
        GameCanvasMgr.GiftEnvironmentMgr = GiftEnvironmentMgr;
        GameCanvasMgr.ChickenEnvironmentMgr = ChickenEnvironmentMgr;
    }

    /// <summary>
    /// Builds one gift box. The Rigidbody is added before GiftManager, so it already exists when
    /// GiftManager's Awake runs at activation. GameHost reads useGravity off, with no box or gift
    /// shown, as an explosion. The gifts sit under a Gifts object, each turning by its
    /// CFX_AutoRotate.
    /// </summary>
    GiftManager NewGiftBox(string strName, GameObject ParentObj, Vector3 vctPos)
    {
        GameObject GiftBoxObj = NewObj(strName, ParentObj, vctPos);
        GiftBoxObj.AddComponent<Rigidbody>();
        GiftManager GiftMgr = GiftBoxObj.AddComponent<GiftManager>();
        GiftMgr.GiftBoxParentObj = NewObj("Box", GiftBoxObj);
        GiftMgr.GiftParentObj = NewObj("Gifts", GiftBoxObj);
        GiftMgr.arrGiftObj = new GameObject[arrGiftName.Length];
        for (int nIdx = 0; nIdx < arrGiftName.Length; nIdx++)
        {
            GiftMgr.arrGiftObj[nIdx] = NewObj(arrGiftName[nIdx], GiftMgr.GiftParentObj);
            GiftMgr.arrGiftObj[nIdx].AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 90, 0);
        }
        GiftMgr.ShowingParticleSys = NewParticle("ShowingParticle", GiftBoxObj, Vector3.zero, true);
        GiftMgr.ExplosionParticleSys = NewParticle("ExplosionParticle", GiftBoxObj, Vector3.zero, true);
        return GiftMgr;
    }

    // The five fields that every game environment manager shares.
    void SetSharedFields(MonoBehaviour EnvironmentMgr)
    {
        // The five managers are different types that each declare fields with these names. dynamic
        // binds each assignment at run time, so a manager that lacks one of these public fields
        // throws a RuntimeBinderException while the scene is being built, not at compile time.
        dynamic Mgr = EnvironmentMgr;
        Mgr.GameMgr = GameMgr;
        Mgr.SoundMgr = SoundMgr;
        Mgr.InfoCanvasMgr = InfoCanvasMgr;
        Mgr.GameCanvasMgr = GameCanvasMgr;
        Mgr.PiggyEnvironmentMgr = PiggyEnvironmentMgr;
    }

    static GameObject NewObj(string strName, GameObject ParentObj, Vector3 vctLocalPos = default(Vector3))
    {
        GameObject NewObject = new GameObject(strName);
        if (ParentObj != null)
            NewObject.transform.SetParent(ParentObj.transform);
        // The position is set after parenting, so it is relative to the parent. A PushWallCube at
        // local (x, 0.5, 0) under PushWallEnvironment at (0, -4, 100) ends up at world (x, -3.5,
        // 100).
        NewObject.transform.localPosition = vctLocalPos;
        return NewObject;
    }

    static Text NewText(string strName, GameObject ParentObj, string strText)
    {
        Text NewTxt = NewObj(strName, ParentObj).AddComponent<Text>();
        NewTxt.text = strText;
        return NewTxt;
    }

    // A button with its image and, where it has words, a label below it.
    static GameObject NewButton(string strName, GameObject ParentObj, string strLabel)
    {
        GameObject ButtonObj = NewObj(strName, ParentObj);
        ButtonObj.AddComponent<Image>();
        ButtonObj.AddComponent<Button>();
        // The Text child is added even for an empty label. GameHost.AppendTexts skips blank texts,
        // so such a button prints nothing.
        NewText("Text", ButtonObj, strLabel);
        return ButtonObj;
    }

    static Renderer[] NewRenderers(string strName, GameObject ParentObj, int nCount)
    {
        Renderer[] arrRenderer = new Renderer[nCount];
        // Names are numbered without padding, such as Ear1 to Ear4.
        for (int nIdx = 0; nIdx < nCount; nIdx++)
            arrRenderer[nIdx] = NewObj(strName + (nIdx + 1), ParentObj).AddComponent<Renderer>();
        return arrRenderer;
    }

    // A particle object; those that the scripts switch on again before Play switch themselves off when done.
    static ParticleSystem NewParticle(string strName, GameObject ParentObj, Vector3 vctLocalPos, bool bAutoDeactivate)
    {
        GameObject ParticleObj = NewObj(strName, ParentObj, vctLocalPos);
        ParticleSystem Particle = ParticleObj.AddComponent<ParticleSystem>();
        if (bAutoDeactivate)
            ParticleObj.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        return Particle;
    }
}
