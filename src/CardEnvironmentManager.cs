/*
 * Plays a card-draw round for the active players: ReadyToGame must run first, as it sets the
 * player count, shows one card each, drops them onto the home guide, draws values and deals.
 * ResetCard gathers and redeals with a new draw, StartGame flips the cards and reports the lowest
 * card's owner as target, and FinishGame returns the cards and goes back to the home canvas. All
 * steps are coroutines paced by fixed waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardEnvironmentManager : MonoBehaviour
{
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public InformationCanvasManager InfoCanvasMgr;
    public GameCanvasManager GameCanvasMgr;
    public PiggyEnvironmentManager PiggyEnvironmentMgr;

    public Transform CardHomeGuideTrans;
    public Material[] arrCardFrontMat;

    /// <summary>
    /// Card children found in Awake, in hierarchy order; index i is player i's card, so there must
    /// be at least as many cards as players.
    /// </summary>
    CardManager[] arrCardMgr;
    int nPlayerNum;
    /// <summary>
    /// Index of the player holding the lowest drawn card, set by SetTargetPlayer.
    /// </summary>
    int nTgtPlayerNum;

    void Awake()
    {
        arrCardMgr = GetComponentsInChildren<CardManager>();
        for (int i = 0; i < arrCardMgr.Length; i++)
            arrCardMgr[i].gameObject.SetActive(false);
    }

    public void ReadyToGame()
    {
        Vector3 vctHomeGuidePos = CardHomeGuideTrans.position;
        vctHomeGuidePos.x = Camera.main.transform.position.x;
        CardHomeGuideTrans.position = vctHomeGuidePos;

        nPlayerNum = PiggyEnvironmentMgr.GetPlayerNumber();
        for (int i = 0; i < nPlayerNum; i++)
            arrCardMgr[i].gameObject.SetActive(true);

        StartCoroutine("ReadyToGameAnimation");
    }

    public void ResetCard()
    {
        StartCoroutine("ResetAnimation");
    }

    void SetTargetPlayer()
    {
        // Draws a distinct value from 1 to 13 per player, since Random.Range's int upper bound is
        // exclusive, retrying on a duplicate; the player count must not exceed 13 or the retry
        // cannot end. Each value picks material value - 1, e.g. 1 uses arrCardFrontMat[0].
        int[] arrNum = new int[nPlayerNum];
        for (int i = 0; i < arrNum.Length; i++)
        {
            int nNum = Random.Range(1, 14);
            bool bDuplicatedFlag = false;
            if (i != 0)
            {
                for (int j = 0; j < i; j++)
                {
                    if (arrNum[j] == nNum)
                    {
                        bDuplicatedFlag = true;
                        break;
                    }
                }
            }
            if (bDuplicatedFlag)
                i--;
            else
            {
                arrNum[i] = nNum;
                arrCardMgr[i].SetFrontCardMaterial(arrCardFrontMat[nNum - 1]);
            }
        }

        // The lowest value gives the target; values are distinct, so the first match is the only
        // one. E.g. draws {7, 2, 11} give target index 1.
        int nMin = Mathf.Min(arrNum);
        for (int i = 0; i < arrNum.Length; i++)
        {
            if (arrNum[i] == nMin)
            {
                nTgtPlayerNum = i;
                break;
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

    #region Animation
    IEnumerator ReadyToGameAnimation()
    {
        for (int i = 0; i < nPlayerNum; i++)
        {
            Vector3 vctCardPos = arrCardMgr[i].transform.position;
            vctCardPos.x = CardHomeGuideTrans.position.x;
            arrCardMgr[i].transform.position = vctCardPos;
        }

        float fMovingYFactor = 0.125f;
        // Drops the cards in 20 steps of 0.125, 2.5 units in all, then snaps them exactly onto the
        // guide.
        for (int nAniIdx = 0; nAniIdx < 20; nAniIdx++)
        {
            for (int i = 0; i < nPlayerNum; i++)
                arrCardMgr[i].transform.position -= new Vector3(0.0f, fMovingYFactor, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }
        for (int i = 0; i < nPlayerNum; i++)
            arrCardMgr[i].transform.position = CardHomeGuideTrans.position;


        SetTargetPlayer();
        yield return YieldInstructionCache.WaitForSeconds(1.0f);
        SoundMgr.PlayCardMovingSound();
        for (int i = 0; i < nPlayerNum; i++)
            arrCardMgr[i].MoveToSettingPosition();

        yield return YieldInstructionCache.WaitForSeconds(0.2f);
        SoundMgr.PlayCardSound();

        yield return YieldInstructionCache.WaitForSeconds(0.5f);
        GameMgr.ShowGameCanvas();

        yield return null;
    }

    IEnumerator ResetAnimation()
    {
        SoundMgr.PlayCardMovingSound();
        for (int i = 0; i < nPlayerNum; i++)
            arrCardMgr[i].MoveToCardHomePosition(CardHomeGuideTrans.position);

        // Draws anew while the cards are still gathering, since the gather coroutines run
        // alongside this one rather than being awaited.
        SetTargetPlayer();
        yield return YieldInstructionCache.WaitForSeconds(1.0f);
        SoundMgr.PlayCardMovingSound();
        for (int i = 0; i < nPlayerNum; i++)
            arrCardMgr[i].MoveToSettingPosition();

        yield return YieldInstructionCache.WaitForSeconds(0.2f);
        SoundMgr.PlayCardSound();

        GameCanvasMgr.FinishReset();

        yield return null;
    }

    IEnumerator GameAnimation()
    {
        // Flips cards one by one 0.2 s apart; each flip runs on its own and this loop does not
        // wait for it to end.
        for (int i = 0; i < nPlayerNum; i++)
        {
            arrCardMgr[i].OpenCard();
            yield return YieldInstructionCache.WaitForSeconds(0.2f);
        }

        yield return YieldInstructionCache.WaitForSeconds(1.0f);

        PiggyEnvironmentMgr.ShowTargetingEffect(nTgtPlayerNum);

        InfoCanvasMgr.ShowResultPanel(CanvasMode.CardGame, nTgtPlayerNum);

        yield return null;
    }

    IEnumerator FinishGameAnimation()
    {
        yield return YieldInstructionCache.WaitForSeconds(0.7f);
        PiggyEnvironmentMgr.HideCryLook(nTgtPlayerNum);

        for (int i = 0; i < nPlayerNum; i++)
        {
            SoundMgr.PlayCardMovingSound();
            arrCardMgr[i].MoveToOriginalPosition();
            yield return YieldInstructionCache.WaitForSeconds(0.2f);
        }

        GameMgr.ShowCanvas(CanvasMode.Home);

        yield return null;
    }
    #endregion
}
