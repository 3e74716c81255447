/*
 * Plays each mini game from home through host commands and checks who loses. ReadyAndReset opens a
 * game and presses reset; the test then starts the game and finds the loser in the printed player
 * lines, and AssertResultThenHome checks the result panel and touches it to go home. AdvanceUntil
 * runs single frames until its condition holds, failing after ten seconds. Other tests cover card
 * positions, the camera x for each player count, and early touches on the result panel.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests : HostTestBase
{
    /// <summary>
    /// From home with four players: the game gets ready with its rule text, a reset turns both
    /// buttons off until it ends and then shows the game's notice for 1.5 s.
    /// </summary>
    static GameHost ReadyAndReset(string strGame, string strRuleText, string strResetNotice)
    {
        GameHost Host = StartAtHome(4);
        GameCanvasManager GameCanvasMgr = Host.Scene.GameCanvasMgr;

        Assert.Contains(strRuleText, Host.Run(strGame));
        // With four players the camera moves to x -4.5, as the Theory below also checks.
        Assert.Equal(-4.5f, Camera.main.transform.position.x);

        // The reset click gives null, while start touched right after gives a reply, because the
        // reset is still running.
        Assert.Null(Host.Touch("reset"));
        Assert.NotNull(Host.Touch("start"));
        AdvanceUntil(() => GameCanvasMgr.arrButton[1].enabled);
        Assert.True(GameCanvasMgr.arrButton[0].enabled);
        Assert.True(GameCanvasMgr.ResetInfoText.gameObject.activeInHierarchy);
        Assert.Equal(strResetNotice, GameCanvasMgr.ResetInfoText.text);
        // 1.6 s is just past the notice's 1.5 s.
        Engine.Advance(1.6f);
        Assert.False(GameCanvasMgr.ResetInfoText.gameObject.activeInHierarchy);
        return Host;
    }

    // The result names the loser in the game's colour; touching it finishes the game and brings home back.
    static void AssertResultThenHome(GameHost Host, int nLoserIdx, float fColourR)
    {
        InformationCanvasManager InfoCanvasMgr = Host.Scene.InfoCanvasMgr;
        // arrResultText[1] names the loser by index plus one, in two digits: loser 0 gives PLAYER
        // 01.
        Assert.Equal("PLAYER " + (nLoserIdx + 1).ToString("00"), InfoCanvasMgr.arrResultText[1].text);
        Assert.Equal(fColourR, InfoCanvasMgr.arrResultText[1].color.r);
        // Single requires exactly one crying line on the screen, and that line must be the
        // loser's.
        Assert.Contains("player " + (nLoserIdx + 1).ToString("00") + ":", PlayerLines(Host.Print()).Single(strLine => strLine.Contains("crying")));
        Assert.False(Host.Scene.GameCanvasMgr.gameObject.activeSelf);

        string strScreen = Host.Run("result");

        Assert.Contains("camera x: 0.00", strScreen);
        Assert.Contains("카드 뽑기", strScreen);
        Assert.DoesNotContain("crying", strScreen);
        Assert.False(InfoCanvasMgr.ResultPanelObj.activeSelf);
    }

    static int FindPlayer(string[] arrPlayerLine, string strShown)
    {
        // This gives -1 when no line holds the text. The index matches the player because
        // PlayerLines keeps screen order.
        return Array.FindIndex(arrPlayerLine, strLine => strLine.Contains(strShown));
    }

    [Fact]
    public void CardGameLowestCardLoses()
    {
        GameHost Host = ReadyAndReset("card", "[카드 뽑기 게임 규칙]", "카드를 다시 섞었습니다.");

        string[] arrPlayerLine = PlayerLines(Host.Run("start"));

        // Four distinct values from 1 to 13 leave a single lowest card: with values 7, 2, 11, 5
        // the loser is index 1, shown as PLAYER 02.
        int[] arrValue = Enumerable.Range(0, 4).Select(Host.GetCardValue).ToArray();
        Assert.Equal(4, arrValue.Distinct().Count());
        Assert.All(arrValue, nValue => Assert.InRange(nValue, 1, 13));
        Assert.All(arrPlayerLine, strLine => Assert.Contains(" card ", strLine));
        AssertResultThenHome(Host, Array.IndexOf(arrValue, arrValue.Min()), 239.0f / 255.0f);
    }

    [Fact]
    public void CardsAreDealtAndReturnedAroundTheirOwnPlaceWhenTheCardEnvironmentIsMoved()
    {
        GameHost Host = StartAtHome();
        Host.Scene.CardEnvironmentMgr.transform.position = new Vector3(0, 0, 1);
        Transform CardTrans = Host.Scene.arrCardMgr[0].transform;

        Host.Run("card");
        // With the environment at z 1, the first card is dealt to z 3.0 and returned to z 3.0;
        // only its y changes, from 2.5 to 6.0.
        Assert.Equal((-6.75f, 2.5f, 3.0f), (CardTrans.position.x, CardTrans.position.y, CardTrans.position.z));

        Host.Run("start");
        Host.Run("result");
        Assert.Equal((-6.75f, 6.0f, 3.0f), (CardTrans.position.x, CardTrans.position.y, CardTrans.position.z));
    }

    [Fact]
    public void RunningGameCrushedPiggyLosesAndWalksBack()
    {
        GameHost Host = ReadyAndReset("running", "[달리기 게임 규칙]", "장애물 위치를 바꾸었습니다.");

        string[] arrPlayerLine = PlayerLines(Host.Run("start"));

        int nLoserIdx = FindPlayer(arrPlayerLine, "obstacle up");
        Assert.Single(arrPlayerLine, strLine => strLine.Contains("obstacle up"));
        Assert.Equal(8.0f, Host.Scene.arrPiggyMgr[nLoserIdx].transform.localPosition.z, 2);
        // The loser's piggy stopped at z 8.0, while the next player (wrapping from 3 to 0)
        // finished at 3.5, both checked to two decimals.
        Assert.Equal(3.5f, Host.Scene.arrPiggyMgr[(nLoserIdx + 1) % 4].transform.localPosition.z, 2);
        AssertResultThenHome(Host, nLoserIdx, 231.0f / 255.0f);
        // Back home, the loser has walked back to z 3.5.
        Assert.Equal(3.5f, Host.Scene.arrPiggyMgr[nLoserIdx].transform.localPosition.z);
        Assert.DoesNotContain("obstacle up", Host.Print());
    }

    [Fact]
    public void PushWallGamePlayerWhoseGuardCubeStaysDownLoses()
    {
        GameHost Host = ReadyAndReset("pushwall", "[밀어내기 게임 규칙]", "막혀있는 벽의 위치를 바꾸었습니다.");
        Assert.Equal(4.0f, Host.Scene.PushWallEnvironmentMgr.GroundEnvironmentMgr.FrontGroundObj.transform.localScale.y);

        // A guard cube may be up for only some frames, so each player's flag is or-ed over every
        // frame until the result shows. The one never raised is the loser.
        bool[] arrCubeRose = new bool[4];
        Assert.Null(Host.Touch("start"));
        AdvanceUntil(() =>
        {
            string[] arrPlayerLine = PlayerLines(Host.Print());
            for (int nIdx = 0; nIdx < 4; nIdx++)
                arrCubeRose[nIdx] |= arrPlayerLine[nIdx].Contains("guard cube up");
            return Host.Scene.InfoCanvasMgr.ResultPanelObj.activeSelf;
        });
        // One more second passes before the result touch, since the last test shows that a touch
        // right as the panel appears is ignored.
        Engine.Advance(1.0f);

        Assert.Equal(3, arrCubeRose.Count(bRose => bRose));
        AssertResultThenHome(Host, Array.IndexOf(arrCubeRose, false), 239.0f / 255.0f);
        Assert.Equal(7.0f, Host.Scene.PushWallEnvironmentMgr.GroundEnvironmentMgr.FrontGroundObj.transform.localScale.y);
    }

    [Fact]
    public void GiftGameExplodedBoxLosesAndTheOthersEatTheirGifts()
    {
        GameHost Host = ReadyAndReset("gift", "[선물 열기 게임 규칙]", "폭발하는 선물의 위치를 바꾸었습니다.");

        string[] arrPlayerLine = PlayerLines(Host.Run("start"));

        int nLoserIdx = FindPlayer(arrPlayerLine, "explosion");
        Assert.Equal(3, arrPlayerLine.Count(strLine => strLine.Contains(" gift ")));
        AssertResultThenHome(Host, nLoserIdx, 150.0f / 255.0f);
        Assert.All(Host.Scene.arrGiftMgr, GiftMgr => Assert.False(GiftMgr.gameObject.activeSelf));
    }

    [Fact]
    public void ChickenGamePlayerHitByPooLosesAndThePooIsCleared()
    {
        GameHost Host = ReadyAndReset("chicken", "[꼬꼬댁 게임 규칙]", "닭이 똥을 쌀 위치를 바꾸었습니다.");

        string[] arrPlayerLine = PlayerLines(Host.Run("start"));

        Assert.Single(arrPlayerLine, strLine => strLine.Contains("poo"));
        AssertResultThenHome(Host, FindPlayer(arrPlayerLine, "poo"), 142.0f / 255.0f);
        Assert.DoesNotContain("poo", Host.Print());
    }

    [Theory]
    [InlineData(3, -5.25f)]
    [InlineData(4, -4.5f)]
    [InlineData(10, 0.0f)]
    public void CameraMovesToThePlayersCentreAndNotForAFullTable(int nPlayerNum, float fCameraX)
    {
        GameHost Host = StartAtHome(nPlayerNum);

        Assert.Contains("[카드 뽑기 게임 규칙]", Host.Run("card"));

        // From three to four players the camera x moves by 0.75; with ten players it is 0.0.
        Assert.Equal(fCameraX, Camera.main.transform.position.x);
    }

    [Fact]
    public void ResultPanelIgnoresATouchBeforeItsAnimationEnds()
    {
        GameHost Host = StartAtHome();
        Host.Run("card");
        Host.Touch("start");
        GameObject ResultPanelObj = Host.Scene.InfoCanvasMgr.ResultPanelObj;
        AdvanceUntil(() => ResultPanelObj.activeSelf);

        // AdvanceUntil stopped on the frame the panel came on, and a touch then is ignored. After
        // a second the panel still shows, and only the next touch brings home back.
        Assert.Null(Host.Touch("result"));
        Engine.Advance(1.0f);

        Assert.True(ResultPanelObj.activeSelf);
        Assert.Contains("camera x: 0.00", Host.Run("result"));
    }
}
