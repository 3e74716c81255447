// The console host's part of the engine: it takes the player's touches as typed commands, lets
// game time pass, and prints what the screen shows (the renderer's stand-in).
using System;
using System.Globalization;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class GameHost
{
    public const float fCommandSeconds = 10.0f;
    public const string strHelp = "commands: touch, minus, plus, piggy N (1 to 10), quality, card, running, pushwall, gift, chicken, reset, start, result, wait S, quit";

    static readonly string[] arrMenuCommand = { "card", "running", "pushwall", "gift", "chicken" };

    public readonly GameScene Scene;

    /// <summary>
    /// A new start: the engine is reset, PlayerPrefs are read again, the scene is loaded and its
    /// first frame, at time 0, is run.
    /// </summary>
    public GameHost()
    {
        Engine.Reset();
        BannerView.lstBannerView.Clear();
        Scene = GameScene.Build();
        Engine.RunFrame();
    }

    /// <summary>
    /// One typed line: the touch it stands for, then 10 s of game time (wait S: S seconds), then
    /// the screen.
    /// </summary>
    public string Run(string strLine)
    {
        string[] arrWord = strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float fSeconds = fCommandSeconds;
        string strNote = null;
        if (arrWord.Length == 2 && arrWord[0] == "wait")
        {
            if (!float.TryParse(arrWord[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fSeconds) || fSeconds < 0)
                return "wait takes a number of seconds\n";
        }
        else
        {
            strNote = Touch(strLine);
        }
        Engine.Advance(fSeconds);
        return (strNote == null ? "" : strNote + "\n") + Print();
    }

    /// <summary>
    /// Calls what the touched thing's collider or button would call, only where it is on screen
    /// now; returns null when taken, or a note.
    /// </summary>
    public string Touch(string strCommand)
    {
        string[] arrWord = strCommand.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string strVerb = arrWord.Length == 0 ? "" : arrWord[0];
        int nMenuIdx = Array.IndexOf(arrMenuCommand, strVerb);
        if (nMenuIdx >= 0)
            return Click(Scene.HomeCanvasMgr.arrMenuBtnObj[nMenuIdx], () => Scene.HomeCanvasMgr.OnClickMenuButton(nMenuIdx));

        switch (strVerb)
        {
            case "touch":
                return Click(Scene.StartCanvasMgr.gameObject, Scene.StartCanvasMgr.OnTouchScreen);
            case "minus":
                return Click(Scene.HomeCanvasMgr.arrPlayerNumberObj[1], Scene.HomeCanvasMgr.OnClickSubtractPlayerButton);
            case "plus":
                return Click(Scene.HomeCanvasMgr.arrPlayerNumberObj[3], Scene.HomeCanvasMgr.OnClickAddPlayerButton);
            case "piggy":
                int nPlayerNum;
                if (arrWord.Length != 2 || !int.TryParse(arrWord[1], out nPlayerNum) || nPlayerNum < 1 || nPlayerNum > GameScene.nMaxPlayer)
                    return "piggy takes a player number from 1 to 10";
                PiggyManager PiggyMgr = Scene.arrPiggyMgr[nPlayerNum - 1];
                return Click(PiggyMgr.gameObject, PiggyMgr.OnMouseDown);
            case "quality":
                return Click(Scene.InfoCanvasMgr.GraphicQualityButtonObj, Scene.InfoCanvasMgr.OnClickQualitySetting);
            case "reset":
                return Click(Scene.GameCanvasMgr.arrButton[0].gameObject, Scene.GameCanvasMgr.OnClickResetButton);
            case "start":
                return Click(Scene.GameCanvasMgr.arrButton[1].gameObject, Scene.GameCanvasMgr.OnClickStartButton);
            case "result":
                return Click(Scene.InfoCanvasMgr.ResultPanelObj, Scene.InfoCanvasMgr.OnTouchResultPanel);
        }
        return "unknown command; " + strHelp;
    }

    /// <summary>
    /// Quitting: PlayerPrefs are saved, as Unity saves them when the player quits.
    /// </summary>
    public void Quit()
    {
        PlayerPrefs.Save();
    }

    static string Click(GameObject TargetObj, Action OnClick)
    {
        Button Btn = TargetObj.GetComponent<Button>();
        if (!TargetObj.activeInHierarchy || (Btn != null && !Btn.enabled))
            return "(nothing there to touch)";
        OnClick();
        return null;
    }

    /// <summary>
    /// The screen: every visible text in hierarchy order, the banner, the quality level, the
    /// camera, and what each shown player's spot shows.
    /// </summary>
    public string Print()
    {
        StringBuilder sbScreen = new StringBuilder();
        sbScreen.AppendLine("---- " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s ----");
        AppendTexts(sbScreen, Scene.RootObj.transform);
        sbScreen.AppendLine("banner ad: " + (BannerView.lstBannerView.Exists(Banner => Banner.bShown) ? "shown" : "hidden"));
        sbScreen.AppendLine("quality level: " + QualitySettings.GetQualityLevel());
        sbScreen.AppendLine("camera x: " + Camera.main.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
        for (int nIdx = 0; nIdx < GameScene.nMaxPlayer; nIdx++)
        {
            if (Scene.arrPiggyMgr[nIdx].gameObject.activeInHierarchy)
                sbScreen.AppendLine("player " + (nIdx + 1).ToString("00") + ":" + DescribePlayer(nIdx));
        }
        return sbScreen.ToString();
    }

    static void AppendTexts(StringBuilder sbScreen, Transform Trans)
    {
        if (!Trans.gameObject.activeInHierarchy)
            return;
        foreach (Text Txt in Trans.GetComponents<Text>())
        {
            if (Txt.enabled && Txt.text.Trim().Length > 0)
                sbScreen.AppendLine("  " + Txt.text.Replace("\n", " ").Trim());
        }
        for (int nIdx = 0; nIdx < Trans.childCount; nIdx++)
            AppendTexts(sbScreen, Trans.GetChild(nIdx));
    }

    string DescribePlayer(int nIdx)
    {
        StringBuilder sbPlayer = new StringBuilder();

        CardManager CardMgr = Scene.arrCardMgr[nIdx];
        // A dealt card lies at height 2.5; face up once it has turned to 180.
        if (CardMgr.gameObject.activeInHierarchy && CardMgr.transform.position.y < 2.51f)
        {
            if (CardMgr.transform.rotation.eulerAngles.y == 180.0f)
                sbPlayer.Append(" card " + GetCardValue(nIdx) + ",");
            else
                sbPlayer.Append(" card face down,");
        }

        GiftManager GiftMgr = Scene.arrGiftMgr[nIdx];
        if (GiftMgr.gameObject.activeInHierarchy)
        {
            GameObject ShownGiftObj = Array.Find(GiftMgr.arrGiftObj, GiftObj => GiftObj.activeInHierarchy);
            if (GiftMgr.GiftBoxParentObj.activeSelf)
                sbPlayer.Append(" gift box,");
            else if (ShownGiftObj != null)
                sbPlayer.Append(" gift " + ShownGiftObj.name + ",");
            else if (!GiftMgr.GetComponent<Rigidbody>().useGravity)
                sbPlayer.Append(" explosion,");
        }

        if (Scene.RunningEnvironmentMgr.arrObstacleObj[nIdx].transform.position.y > -0.99f)
            sbPlayer.Append(" obstacle up,");
        if (Scene.PushWallEnvironmentMgr.arrPushWallCubeObj[nIdx].transform.localPosition.y > 0.51f)
            sbPlayer.Append(" guard cube up,");
        if (Scene.ChickenEnvironmentMgr.arrPooObj[nIdx].activeInHierarchy)
            sbPlayer.Append(" poo,");
        if (Scene.arrPiggyMgr[nIdx].CryLookObj.activeInHierarchy)
            sbPlayer.Append(" crying,");

        return sbPlayer.Length == 0 ? " -" : sbPlayer.ToString().TrimEnd(',');
    }

    /// <summary>
    /// The value on a card's face, 1 to 13, read off the face material it was given.
    /// </summary>
    public int GetCardValue(int nIdx)
    {
        Renderer FaceRenderer = Scene.arrCardMgr[nIdx].GetComponentsInChildren<Renderer>()[0];
        return Array.IndexOf(Scene.CardEnvironmentMgr.arrCardFrontMat, FaceRenderer.material) + 1;
    }
}
