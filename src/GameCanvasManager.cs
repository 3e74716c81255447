/*
 * Drives the in-game menu canvas that sits over five mini-games. SetUI must run first: it stores
 * the mode and restyles the rule text, button backgrounds and icon tints, and the later handlers
 * read that stored mode. Reset is split in two calls: OnClickResetButton locks both buttons and
 * asks the matching environment manager to reset, and FinishReset unlocks them and briefly shows a
 * mode-specific notice. OnClickStartButton starts the chosen game, clears any notice and hides the
 * whole canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameCanvasManager : MonoBehaviour {
    /// <summary>
    /// Plays the touch sound on each click and the reset sound when the notice appears.
    /// </summary>
    public SoundManager SoundMgr;

    public CardEnvironmentManager CardEnvironmentMgr;
    public RunningEnvironmentManager RunningEnvironmentMgr;
    public PushWallEnvironmentManger PushWallEnvironmentMgr;
    public GiftEnvironmentManager GiftEnvironmentMgr;
    public ChickenEnvironmentManager ChickenEnvironmentMgr;

    public Button[] arrButton;
    public Image[] arrBtnIconImage;
    public Text GameRuleText;
    public Text ResetInfoText;

    /// <summary>
    /// Background Image components of the first two buttons, cached in Awake so SetUI can swap
    /// their sprites.
    /// </summary>
    private Image[] arrBtnImage;
    private Sprite[] arrButtonSprite;
    private Sprite[] arrButtonIconSprite;

    /// <summary>
    /// Stored by SetUI and read by all three button handlers; with no SetUI call it keeps the
    /// enum's default value.
    /// </summary>
    private CanvasMode CurCanvasMode;

    void Awake() {
        // The array is sized to arrButton, but only slots 0 and 1 are filled, so at least two
        // buttons must be assigned.
        arrBtnImage = new Image[arrButton.Length];
        arrBtnImage[0] = arrButton[0].GetComponent<Image>();
        arrBtnImage[1] = arrButton[1].GetComponent<Image>();
        // SetUI indexes both sprite sets by mode from 0 to 4, so each folder must yield at least
        // five sprites in the expected order.
        arrButtonSprite = Resources.LoadAll<Sprite>("UI/MenuButton");
        arrButtonIconSprite = Resources.LoadAll<Sprite>("UI/MenuIcon01");
        // The notice starts hidden and is shown only by the coroutine.
        ResetInfoText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Modes outside the five cases leave the UI unchanged but are still stored.
    /// </summary>
    public void SetUI(CanvasMode Mode) {
        CurCanvasMode = Mode;
        switch(CurCanvasMode) {
            case CanvasMode.CardGame:
                GameRuleText.text = "[카드 뽑기 게임 규칙]    \n카드 숫자가 가장 낮은 플레이어가 당첨됩니다.   ";
                arrBtnImage[0].sprite = arrButtonSprite[0];
                arrBtnImage[1].sprite = arrButtonSprite[0];
                // Unity colors take 0–1 channels, so 0–255 values are divided by 255; for example,
                // 239/255 is about 0.937.
                arrBtnIconImage[0].color = new Color(239.0f / 255.0f, 60.0f / 255.0f, 93.0f / 255.0f);
                arrBtnIconImage[1].color = new Color(239.0f / 255.0f, 60.0f / 255.0f, 93.0f / 255.0f);
                // Only the second button's icon sprite changes per mode; the first keeps its own
                // sprite and only gets the tint.
                arrBtnIconImage[1].sprite = arrButtonIconSprite[0];

                break;
            case CanvasMode.RunningGame:
                GameRuleText.text = "[달리기 게임 규칙]    \n벽에 가로막혀 도착하지 못한 플레이어가 당첨됩니다.   ";
                arrBtnImage[0].sprite = arrButtonSprite[1];
                arrBtnImage[1].sprite = arrButtonSprite[1];
                arrBtnIconImage[0].color = new Color(231.0f / 255.0f, 126.0f / 255.0f, 36.0f / 255.0f);
                arrBtnIconImage[1].color = new Color(231.0f / 255.0f, 126.0f / 255.0f, 36.0f / 255.0f);
                arrBtnIconImage[1].sprite = arrButtonIconSprite[1];

                break;
            case CanvasMode.PushWallGame:
                GameRuleText.text = "[밀어내기 게임 규칙]    \n막혀 있는 벽에 밀려 떨어진 플레이어가 당첨됩니다.   ";
                arrBtnImage[0].sprite = arrButtonSprite[2];
                arrBtnImage[1].sprite = arrButtonSprite[2];
                arrBtnIconImage[0].color = new Color(239.0f / 255.0f, 197.0f / 255.0f, 20.0f / 255.0f);
                arrBtnIconImage[1].color = new Color(239.0f / 255.0f, 197.0f / 255.0f, 20.0f / 255.0f);
                arrBtnIconImage[1].sprite = arrButtonIconSprite[2];

                break;
            case CanvasMode.GiftGame:
                GameRuleText.text = "[선물 열기 게임 규칙]    \n선물 상자가 폭발한 플레이어가 당첨됩니다.   ";
                arrBtnImage[0].sprite = arrButtonSprite[3];
                arrBtnImage[1].sprite = arrButtonSprite[3];
                arrBtnIconImage[0].color = new Color(150.0f / 255.0f, 90.0f / 255.0f, 166.0f / 255.0f);
                arrBtnIconImage[1].color = new Color(150.0f / 255.0f, 90.0f / 255.0f, 166.0f / 255.0f);
                arrBtnIconImage[1].sprite = arrButtonIconSprite[3];

                break;
            case CanvasMode.ChickenGame:
                GameRuleText.text = "[꼬꼬댁 게임 규칙]    \n닭똥을 맞은 플레이어가 당첨됩니다.   ";
                arrBtnImage[0].sprite = arrButtonSprite[4];
                arrBtnImage[1].sprite = arrButtonSprite[4];
                arrBtnIconImage[0].color = new Color(142.0f / 255.0f, 195.0f / 255.0f, 81.0f / 255.0f);
                arrBtnIconImage[1].color = new Color(142.0f / 255.0f, 195.0f / 255.0f, 81.0f / 255.0f);
                arrBtnIconImage[1].sprite = arrButtonIconSprite[4];
                break;
        }
    }

    public void OnClickResetButton() {
        SoundMgr.PlayTouchSound();

        // Disabling the Button components blocks further clicks until the reset completes, so a
        // second reset or a start cannot run midway.
        arrButton[0].enabled = false;
        arrButton[1].enabled = false;

        switch (CurCanvasMode) {
            case CanvasMode.CardGame:
                CardEnvironmentMgr.ResetCard();
                break;
            case CanvasMode.RunningGame:
                RunningEnvironmentMgr.ResetObstacle();
                break;
            case CanvasMode.PushWallGame:
                PushWallEnvironmentMgr.ResetWall();
                break;
            case CanvasMode.GiftGame:
                GiftEnvironmentMgr.ResetGift();
                break;
            case CanvasMode.ChickenGame:
                ChickenEnvironmentMgr.ResetChicken();
                break;
        }
    }

    /// <summary>
    /// Re-enables the buttons that OnClickResetButton disabled and sets the notice for the current
    /// mode.
    /// </summary>
    public void FinishReset() {
        arrButton[0].enabled = true;
        arrButton[1].enabled = true;

        switch (CurCanvasMode) {
            case CanvasMode.CardGame:
                ResetInfoText.text = "카드를 다시 섞었습니다.";
                break;
            case CanvasMode.RunningGame:
                ResetInfoText.text = "장애물 위치를 바꾸었습니다.";
                break;
            case CanvasMode.PushWallGame:
                ResetInfoText.text = "막혀있는 벽의 위치를 바꾸었습니다.";
                break;
            case CanvasMode.GiftGame:
                ResetInfoText.text = "폭발하는 선물의 위치를 바꾸었습니다.";
                break;
            case CanvasMode.ChickenGame:
                ResetInfoText.text = "닭이 똥을 쌀 위치를 바꾸었습니다.";
                break;
        }

        // Stopping by name works because the coroutine is also started by name. Without it, an
        // earlier 1.5-second timer could hide the new notice early.
        StopCoroutine("ShowResetInformationTextAnimation");
        // Hiding first resets the notice, so a repeated reset shows it again for a full 1.5
        // seconds.
        ResetInfoText.gameObject.SetActive(false);
        StartCoroutine("ShowResetInformationTextAnimation");
    }

    public void OnClickStartButton() {
        SoundMgr.PlayTouchSound();

        switch (CurCanvasMode) {
            case CanvasMode.CardGame:
                CardEnvironmentMgr.StartGame();
                break;
            case CanvasMode.RunningGame:
                RunningEnvironmentMgr.StartGame();
                break;
            case CanvasMode.PushWallGame:
                PushWallEnvironmentMgr.StartGame();
                break;
            case CanvasMode.GiftGame:
                GiftEnvironmentMgr.StartGame();
                break;
            case CanvasMode.ChickenGame:
                ChickenEnvironmentMgr.StartGame();
                break;
        }

        // Cancels any notice still in progress so it is not left visible when the canvas returns.
        StopCoroutine("ShowResetInformationTextAnimation");
        ResetInfoText.gameObject.SetActive(false);
        // Deactivating the canvas object also ends any coroutines running on this component.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the reset notice for 1.5 seconds with a sound, then hides it. Only one instance should
    /// run at a time, which FinishReset ensures by stopping the previous one.
    /// </summary>
    IEnumerator ShowResetInformationTextAnimation() {
        SoundMgr.PlayResetSound();

        ResetInfoText.gameObject.SetActive(true);
        yield return YieldInstructionCache.WaitForSeconds(1.5f);
        ResetInfoText.gameObject.SetActive(false);

        yield return null;
    }
}
