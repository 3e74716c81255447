/*
 * Runs the push-wall round: it moves this wall object in timed steps and picks which player the
 * wall singles out. ReadyToGame raises the wall and picks a random target, and ResetWall sinks and
 * re-raises it and picks again. StartGame pushes the wall forward and lifts the cubes of every
 * non-target player. FinishGame sends the target piggy home. nPlayerNum and nTgtPlayerNum are
 * shared by these coroutines and set only in SetTargetPlayer, so StartGame relies on a ready or
 * reset having run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushWallEnvironmentManger : MonoBehaviour
{
    //게임 관리
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public InformationCanvasManager InfoCanvasMgr;
    public GameCanvasManager GameCanvasMgr;
    public GroundEnvironmentManager GroundEnvironmentMgr;
    public PiggyEnvironmentManager PiggyEnvironmentMgr;

    //게임 환경 요소
    public GameObject BaseWallObj;
    public GameObject PushWallObj;
    public GameObject[] arrPushWallCubeObj;

    //게임 관련
    private int nPlayerNum;
    private int nTgtPlayerNum;

    public void ReadyToGame()
    {
        GroundEnvironmentMgr.DownFrontGround();
        StartCoroutine("ReadyToGameAnimation");
    }

    public void SetTargetPlayer()
    {
        nPlayerNum = PiggyEnvironmentMgr.GetPlayerNumber();
        // The int overload excludes the maximum, so the target is 0 to nPlayerNum - 1. With zero
        // players it returns 0.
        nTgtPlayerNum = Random.Range(0, nPlayerNum);
    }

    public void ResetWall()
    {
        StartCoroutine("ResetAnimation");
    }

    public void StartGame()
    {
        StartCoroutine("GameAnimation");
    }

    public void FinishGame()
    {
        GroundEnvironmentMgr.UpFrontGround();
        StartCoroutine("FinishGameAnimation");
    }

    IEnumerator ReadyToGameAnimation()
    {
        // 100 steps of 0.04 raise the wall 4 units. The position is then snapped to exactly (0, 0,
        // 100).
        float fUpYFactor = 0.04f;

        int nAniIdx = 0;
        while (nAniIdx < 100)
        {
            this.transform.position += new Vector3(0, fUpYFactor, 0);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }
        
        // The snap removes float drift from the steps and fixes x and z as well.
        this.transform.position = new Vector3(0, 0, 100);

        SetTargetPlayer();

        yield return YieldInstructionCache.WaitForSeconds(0.5f);

        GameMgr.ShowGameCanvas();

        yield return null;
    }

    IEnumerator ResetAnimation()
    {
        float fUpYFactor = 0.08f;

        int nAniIdx = 0;
        while (nAniIdx < 50)
        {
            this.transform.position -= new Vector3(0, fUpYFactor, 0);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        // Matches the 4 units the wall sank, 50 × 0.08, so the rise back lands at y 0.
        this.transform.position = new Vector3(0, -4, 100);
        
        yield return YieldInstructionCache.WaitForSeconds(0.5f);

        nAniIdx = 0;
        while (nAniIdx < 50)
        {
            this.transform.position += new Vector3(0, fUpYFactor, 0);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        this.transform.position = new Vector3(0, 0, 100);

        SetTargetPlayer();
        // The canvas is told only after the new target has been chosen.
        GameCanvasMgr.FinishReset();

        yield return null;
    }

    IEnumerator GameAnimation()
    {
        float fWallMovingZFactor = -1.0f;
        float fPushWallMovingYFactor = 0.2f;

        int nAniIdx = 0;
        // 99 steps of -1 in z. On the last five steps, 94 to 98, every non-target cube rises 0.2,
        // which is 1.0 in total.
        while (nAniIdx<99) 
        {
            this.transform.position += new Vector3(0, 0, fWallMovingZFactor);

            if(nAniIdx >= 94)
            {
                for(int i = 0; i < nPlayerNum; ++i)
                {
                    if(i != nTgtPlayerNum)
                    {
                        arrPushWallCubeObj[i].transform.localPosition += new Vector3(0, fPushWallMovingYFactor, 0);
                    }
                }
            }

            if(nAniIdx == 50)
            {
                SoundMgr.PlayPushWallSound();
            }

            yield return YieldInstructionCache.WaitForSeconds(0.001f);
            ++nAniIdx;
        }

        // Plays after the fast push; ten slow 0.1 steps follow.
        SoundMgr.PlayCrushPiggySound();

        fWallMovingZFactor = -0.1f;

        nAniIdx = 0;
        while (nAniIdx < 10)
        {
            this.transform.position += new Vector3(0, 0, fWallMovingZFactor);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        yield return YieldInstructionCache.WaitForSeconds(1.0f);

        // The target is marked after a one-second pause, then the wall moves 15 more units.
        PiggyEnvironmentMgr.ShowTargetingEffect(nTgtPlayerNum);

        fWallMovingZFactor = -1.0f;
        nAniIdx = 0;
        while (nAniIdx < 15)
        {
            this.transform.position += new Vector3(0, 0, fWallMovingZFactor);
            yield return YieldInstructionCache.WaitForSeconds(0.001f);
            ++nAniIdx;
        }

        // Non-target cubes go back to y 0.5, ready for the next round.
        for (int i = 0; i < nPlayerNum; ++i)
        {
            if (i != nTgtPlayerNum)
            {
                Vector3 vctTgtPos = arrPushWallCubeObj[i].transform.localPosition;
                vctTgtPos.y = 0.5f;

                arrPushWallCubeObj[i].transform.localPosition = vctTgtPos;
            }
        }

        // The wall is parked at y -4, the same spot ResetAnimation sinks to.
        this.transform.position = new Vector3(0, -4, 100);

        InfoCanvasMgr.ShowResultPanel(CanvasMode.PushWallGame, nTgtPlayerNum);

        yield return null;
    }

    IEnumerator FinishGameAnimation()
    {
        // The delay lets the ground start rising before the crying face is removed and the target
        // walks back.
        yield return YieldInstructionCache.WaitForSeconds(1.5f);

        PiggyEnvironmentMgr.HideCryLook(nTgtPlayerNum);

        PiggyEnvironmentMgr.PiggyMoveToReadyPosition(CanvasMode.PushWallGame, nTgtPlayerNum);

        yield return null;
    }
}
