/*
 * Runs the gift mini-game. A box drops in for each player, one random box is marked as the target,
 * the boxes open in turn, and the target's player is shown as the result. ReadyToGame reads the
 * player count and must run before StartGame, ResetGift or FinishGame, which loop over nPlayerNum
 * and use the target index from SetTargetPlayer. FinishGame lets the other piggies eat their gifts
 * and then returns to the home canvas.
 */
using System.Collections;
using UnityEngine;

public class GiftEnvironmentManager : MonoBehaviour
{
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public InformationCanvasManager InfoCanvasMgr;
    public GameCanvasManager GameCanvasMgr;
    public PiggyEnvironmentManager PiggyEnvironmentMgr;

    private GiftManager[] arrGiftMgr;

    private int nPlayerNum;
    private int nTgtPlayerNum;

    private void Awake()
    {
        // Children must be active here, because GetComponentsInChildren with no arguments skips
        // inactive objects. The array order decides which box belongs to which player index, and
        // the player count must not exceed its length.
        arrGiftMgr = GetComponentsInChildren<GiftManager>();
        for (int nIdx = 0; nIdx < arrGiftMgr.Length; nIdx++)
        {
            arrGiftMgr[nIdx].gameObject.SetActive(false);
        }
    }

    public void ReadyToGame()
    {
        nPlayerNum = PiggyEnvironmentMgr.GetPlayerNumber();

        StartCoroutine("ReadyToGameAnimation");
    }

    public void ResetGift()
    {
        StartCoroutine("ResetAnimation");
    }

    private void SetTargetPlayer()
    {
        // The integer range excludes the upper bound, so with 4 players the target is 0 to 3.
        // Every box gets its flag set or cleared, even boxes past the player count.
        nTgtPlayerNum = Random.Range(0, nPlayerNum);

        for (int nIdx = 0; nIdx < arrGiftMgr.Length; nIdx++)
        {
            if (nIdx == nTgtPlayerNum)
            {
                arrGiftMgr[nIdx].SetTargetFlag(true);
            }
            else
            {
                arrGiftMgr[nIdx].SetTargetFlag(false);
            }
        }
    }

    public void StartGame()
    {
        StartCoroutine("GameAnimation");
    }

    public void FinishGame()
    {
        StartCoroutine("FinishGameAnimation");
    }

    public void HideGift(int nGiftIdx)
    {
        arrGiftMgr[nGiftIdx].ResetForNewGame();
    }

    private IEnumerator ReadyToGameAnimation()
    {
        for (int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            SoundMgr.PlayDropGiftBoxSound();

            arrGiftMgr[nIdx].gameObject.SetActive(true);

            yield return YieldInstructionCache.WaitForSeconds(0.2f);
        }

        SetTargetPlayer();

        // With 4 players the boxes take 0.8 s to drop, and 1.2 s more pass before the game canvas
        // appears.
        yield return YieldInstructionCache.WaitForSeconds(1.2f);

        GameMgr.ShowGameCanvas();

        yield return null;
    }

    private IEnumerator ResetAnimation()
    {
        for (int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            arrGiftMgr[nIdx].HideGiftBoxForReset();
        }

        // Gives each box's 0.5 s hide animation time to finish and turn the box off before the
        // next loop turns it back on.
        yield return YieldInstructionCache.WaitForSeconds(1.5f);

        for (int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            arrGiftMgr[nIdx].gameObject.SetActive(true);

            yield return YieldInstructionCache.WaitForSeconds(0.2f);
        }

        // A new target is drawn before the canvas is told the reset is done.
        SetTargetPlayer();

        GameCanvasMgr.FinishReset();

        yield return null;
    }

    private IEnumerator GameAnimation()
    {
        for (int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            if(nIdx == nTgtPlayerNum)
            {
                SoundMgr.PlayGiftExplosionSound();
            }
            else
            {
                SoundMgr.PlayGiftOpeningSound();
            }

            arrGiftMgr[nIdx].OpenGiftBox();

            yield return YieldInstructionCache.WaitForSeconds(0.3f);

            // The targeting effect comes 0.3 s after the target's box opens, so it lines up with
            // the explosion.
            if (nIdx == nTgtPlayerNum)
            {
                PiggyEnvironmentMgr.ShowTargetingEffect(nTgtPlayerNum);
            }
        }

        yield return YieldInstructionCache.WaitForSeconds(0.3f);

        InfoCanvasMgr.ShowResultPanel(CanvasMode.GiftGame, nTgtPlayerNum);

        yield return null;
    }

    private IEnumerator FinishGameAnimation()
    {
        // Only non-target players eat, and the target skips the 0.2 s pause, so with 4 players
        // this loop takes 0.6 s.
        for (int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            if(nIdx != nTgtPlayerNum)
            {
                PiggyEnvironmentMgr.EatGift(nIdx);
                yield return YieldInstructionCache.WaitForSeconds(0.2f);
            }
        }

        PiggyEnvironmentMgr.HideCryLook(nTgtPlayerNum);
        // The target's box is reset directly here; GameManager.HideGift offers the same per-index
        // reset for the other boxes.
        arrGiftMgr[nTgtPlayerNum].ResetForNewGame();

        yield return YieldInstructionCache.WaitForSeconds(0.7f);

        GameMgr.ShowCanvas(CanvasMode.Home);

        yield return null;
    }
}
