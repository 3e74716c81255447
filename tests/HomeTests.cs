/*
 * Drives the game as a player would, through host commands such as wait, touch, plus, minus,
 * piggy, card and quality, and checks the printed screen together with scene objects. The tests
 * cover the start screen, the player count and its piggies, piggy type changes, the graphics
 * quality setting and the music. Each test has a PlayerPrefs file of its own, so a choice saved
 * before Quit is seen only by the next GameHost in the same test.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : HostTestBase
{
    /// <summary>
    /// The start screen's prompt: it is missing at first and shows within two seconds of game time.
    /// </summary>
    const string strStartText = "화면을 터치하세요";

    [Fact]
    public void StartScreenOpensHomeWithBannerAndThreePiggiesAfterTheTextShows()
    {
        GameHost Host = new GameHost();
        Assert.DoesNotContain(strStartText, Host.Print());
        Assert.Contains(strStartText, Host.Run("wait 2"));

        string strScreen = Host.Run("touch");

        Assert.Equal(-7.5f, Host.Scene.StartPiggyMgr.transform.position.x, 3);
        Assert.Equal(-4.0f, Host.Scene.StartPiggyMgr.transform.position.z, 3);
        Assert.Contains("banner ad: shown", strScreen);
        Assert.True(BannerView.lstBannerView[0].bLoaded);
        Assert.Contains("PLAYER 01 저스트 피기", strScreen);
        Assert.Contains("PLAYER 03 땡땡 피기", strScreen);
        Assert.Contains("카드 뽑기", strScreen);
        // PlayerLines keeps the lines starting with "player ", one per shown piggy, so home opens
        // with three.
        Assert.Equal(3, PlayerLines(strScreen).Length);
        Assert.DoesNotContain(strStartText, strScreen);
    }

    [Fact]
    public void TouchBeforeTheStartTextShowsIsIgnored()
    {
        GameHost Host = new GameHost();

        string strScreen = Host.Run("touch");

        Assert.Contains(strStartText, strScreen);
        Assert.Contains("banner ad: hidden", strScreen);
        Assert.Empty(PlayerLines(strScreen));
        Assert.True(Host.Scene.GameMgr.StartCanvasObj.activeSelf);
    }

    [Fact]
    public void PlusShowsOneMorePiggyWithItsLabel()
    {
        GameHost Host = StartAtHome();

        string strScreen = Host.Run("plus");

        // The player count is printed on a line of its own, after two spaces.
        Assert.Contains("  4\n", strScreen);
        Assert.Contains("PLAYER 04 블랙 피기", strScreen);
        Assert.Equal(4, PlayerLines(strScreen).Length);
    }

    [Fact]
    public void PlayerNumberStaysWithinThreeAndTenAndPiggiesAndLabelsFollow()
    {
        GameHost Host = StartAtHome();

        string strScreen = Host.Run("minus");
        Assert.Equal("3", Host.Scene.HomeCanvasMgr.PlayerNumText.text);
        Assert.Equal(3, PlayerLines(strScreen).Length);

        // Eight presses from three would reach eleven, but the count stops at ten.
        for (int nIdx = 0; nIdx < 8; nIdx++)
            strScreen = Host.Run("plus");
        Assert.Equal("10", Host.Scene.HomeCanvasMgr.PlayerNumText.text);
        Assert.Equal(10, PlayerLines(strScreen).Length);
        Assert.Contains("PLAYER 10 ", strScreen);

        // The minus from ten is taken, but the tenth piggy, index 9, first plays its hide effect.
        // The count and label drop to 9 only after a second of game time.
        Assert.Null(Host.Touch("minus"));
        Assert.True(Host.Scene.PiggyEnvironmentMgr.arrHideParticleSys[9].IsAlive(false));
        strScreen = Host.Run("wait 1");
        Assert.Equal("9", Host.Scene.HomeCanvasMgr.PlayerNumText.text);
        Assert.Equal(9, PlayerLines(strScreen).Length);
        Assert.DoesNotContain("PLAYER 10 ", strScreen);
    }

    [Fact]
    public void TouchedPiggyTakesTheNextTypeWithItsColourAndLabel()
    {
        GameHost Host = StartAtHome();
        PiggyManager PiggyMgr = Host.Scene.arrPiggyMgr[0];

        string strScreen = Host.Run("piggy 1");

        // Types 1 and 2 are held by players 2 and 3, so player 1 goes from 0 to 3.
        Assert.Contains("PLAYER 01 블랙 피기", strScreen);
        Assert.Equal(50.0f / 255.0f, PiggyMgr.arrBodyTailRenderer[0].material.color.r);
        Assert.Contains("PLAYER 02 핑크 피기", strScreen);
    }

    [Fact]
    public void TouchedPiggyMovesAHiddenHolderOfItsNewTypeAndKeepsItsTypeOutsideHome()
    {
        GameHost Host = StartAtHome();
        Host.Run("piggy 1");

        // Hidden player 4 held type 3, so it moved on to the first type no piggy holds, 10.
        Assert.Contains("PLAYER 04 교수 피기", Host.Run("plus"));

        Host.Run("card");

        // Outside home a touched piggy keeps its type: after a second, player 1 still shows the
        // label it got on home.
        Assert.Null(Host.Touch("piggy 1"));
        Assert.Contains("PLAYER 01 블랙 피기", Host.Run("wait 1"));
    }

    [Fact]
    public void QualityChoiceIsAppliedAndKeptForTheNextStart()
    {
        GameHost Host = StartAtHome();
        Text QualityText = Host.Scene.InfoCanvasMgr.GraphicQualityButtonObj.GetComponentsInChildren<Text>()[0];
        Assert.Equal("Medium", QualityText.text);

        string strScreen = Host.Run("quality");
        Assert.Contains("High", strScreen);
        // High applies quality level 3. After Quit, a new start in the same test reads the same
        // PlayerPrefs file and shows High again.
        Assert.Contains("quality level: 3", strScreen);
        Host.Quit();

        Host = StartAtHome();
        QualityText = Host.Scene.InfoCanvasMgr.GraphicQualityButtonObj.GetComponentsInChildren<Text>()[0];
        Assert.Equal("High", QualityText.text);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void QualityCyclesHighLowMediumAndANewStartAppliesLow()
    {
        GameHost Host = StartAtHome();
        Image QualityImage = Host.Scene.InfoCanvasMgr.GraphicQualityButtonObj.GetComponent<Image>();
        // The button colour follows the choice: red 0.5 for Medium, and 153/255 for Low after two
        // presses (High, then Low).
        Assert.Equal(0.5f, QualityImage.color.r);

        Host.Run("quality");
        Assert.Contains("quality level: 0", Host.Run("quality"));
        Assert.Equal(153.0f / 255.0f, QualityImage.color.r);
        Host.Quit();

        // A new GameHost applies the saved Low, level 0, before the start screen is touched. One
        // more press goes on to Medium, level 2, so the levels run 3, 0, 2 for High, Low and
        // Medium.
        Host = new GameHost();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal("Low", Host.Scene.InfoCanvasMgr.GraphicQualityButtonObj.GetComponentsInChildren<Text>()[0].text);
        Host.Run("wait 2");
        Host.Run("touch");
        string strScreen = Host.Run("quality");
        Assert.Contains("Medium", strScreen);
        Assert.Contains("quality level: 2", strScreen);
    }

    [Fact]
    public void MusicStartsFromTheTracksAtVolumeThreeTenths()
    {
        GameHost Host = new GameHost();
        // Music plays from the start, before any touch, on the first AudioSource of the sound
        // manager, with a clip taken from arrBGM.
        AudioSource MusicSrc = Host.Scene.SoundMgr.GetComponents<AudioSource>()[0];

        Assert.Contains(MusicSrc.clip, Host.Scene.SoundMgr.arrBGM);
        Assert.Equal(0.3f, MusicSrc.volume);
        Assert.True(MusicSrc.isPlaying);
    }
}
