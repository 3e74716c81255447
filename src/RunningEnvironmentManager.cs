/*
 * Runs the running minigame as timed coroutines. ReadyToGame lines the piggies up and picks a
 * random target. StartGame runs every piggy forward while the target's obstacle rises, then
 * crushes the target and shows the result. FinishGame lowers that obstacle again, and
 * ResetObstacle raises and lowers all obstacles while choosing a new target. nPlayerNum and
 * nTgtPlayerNum are shared between these coroutines, so ReadyToGame has to run before the others,
 * and both arrays are indexed by player number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunningEnvironmentManager : MonoBehaviour
{
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public InformationCanvasManager InfoCanvasMgr;
    public GameCanvasManager GameCanvasMgr;
    public PiggyEnvironmentManager PiggyEnvironmentMgr;

    public GameObject[] arrObstacleObj;
    /// <summary>
    /// Filled in Awake from child ParticleSystems in hierarchy order; GameAnimation indexes it by
    /// target player, so that order must match the player order.
    /// </summary>
    ParticleSystem[] arrCrushParticleSys;
    
    int nPlayerNum;
    /// <summary>
    /// Index of the player the obstacle hits; written only by SetTargetPlayer, read by the game and
    /// finish coroutines.
    /// </summary>
    int nTgtPlayerNum;

    private void Awake()
    {
        arrCrushParticleSys = GetComponentsInChildren<ParticleSystem>();

        // Deactivate every crush effect so none shows until GameAnimation enables the target's
        // one.
        for(int i=0; i< arrCrushParticleSys.Length; i++)
        {
            arrCrushParticleSys[i].gameObject.SetActive(false);
        }
    }
    public void ReadyToGame()
    {
        nPlayerNum = PiggyEnvironmentMgr.GetPlayerNumber();

        StartCoroutine("ReadyToGameAnimation");
    }
    public void ResetObstacle()
    {
        StartCoroutine("ResetAnimation");
    }
    
    void SetTargetPlayer()
    {
        // Integer Random.Range excludes the maximum, so with 4 players this yields 0 to 3.
        nTgtPlayerNum = Random.Range(0, nPlayerNum);
    }
    public void StartGame()
    {
        StartCoroutine("GameAnimation");
    }
    public void FinishGame()
    {      
        StartCoroutine("FinishGameAnimation");
    }
    IEnumerator ReadyToGameAnimation()
    {
        // Each piggy moves to its start spot 0.2 s after the previous one, with its own sound; the
        // canvas appears 3 s after the target is chosen.
        for(int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            SoundMgr.PlayPiggySound();
            PiggyEnvironmentMgr.MoveToRunningStartPosition(nIdx);
            yield return YieldInstructionCache.WaitForSeconds(0.2f);
        }
        
        SetTargetPlayer();

        yield return YieldInstructionCache.WaitForSeconds(3.0f);

        GameMgr.ShowGameCanvas();

        yield return null;
    }
    IEnumerator ResetAnimation()
    {
        float fMovingYFactor = 0.02f;

        // 50 steps of 0.02 raise every obstacle by 1.0 unit, waiting at least 0.01 s per step.
        for(int nAniIdx = 0; nAniIdx < 50; nAniIdx++)
        {
            for(int i = 0; i < nPlayerNum; i++)
            {
                arrObstacleObj[i].transform.position += new Vector3(0.0f, fMovingYFactor, 0.0f);
            }
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        yield return YieldInstructionCache.WaitForSeconds(1.0f);

        // The new target is chosen while the obstacles are raised, before they drop back.
        SetTargetPlayer();

        for (int nAniIdx = 0; nAniIdx < 50; nAniIdx++)
        {
            for (int i = 0; i < nPlayerNum; i++)
            {
                arrObstacleObj[i].transform.position -= new Vector3(0.0f, fMovingYFactor, 0.0f);
            }
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        // Snap each obstacle's height to exactly -1 so the 100 small float steps leave no drift.
        for(int i = 0; i < nPlayerNum; i++)
        {
            Vector3 vctObstaclePos = arrObstacleObj[i].transform.position;

            vctObstaclePos.y = -1;

            arrObstacleObj[i].transform.position = vctObstaclePos;
        }

        GameCanvasMgr.FinishReset();
        
        yield return null;
    }
    IEnumerator GameAnimation()
    {
        SoundMgr.PlayPiggyGroupSound(nPlayerNum);
        PiggyEnvironmentMgr.SetPiggyRunAnimation();
        
        float fMovingZFactor = 0.0775f;

        // 200 steps of 0.0775 move each piggy 15.5 units along negative z.
        for(int nAniIdx = 0; nAniIdx < 200; nAniIdx++)
        {
            for(int i = 0; i < nPlayerNum; i++)
            {
                PiggyEnvironmentMgr.RunningPiggy(i, -fMovingZFactor);
            }

            // Only steps 195 to 199 raise the target's obstacle, 5 steps of 0.2 for 1.0 unit in
            // total.
            if (nAniIdx >= 195)
            {
                arrObstacleObj[nTgtPlayerNum].transform.position += new Vector3(0.0f, 0.2f, 0.0f);
            }
            // Exactly one step equals 195, so the name is shown once.
            if (nAniIdx == 195)
            {
                InfoCanvasMgr.ShowPiggyName();
            }
            
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }
        
        SoundMgr.PlayCrushPiggySound();

        // Awake deactivated every effect, so the target's one is enabled before playing.
        if(!arrCrushParticleSys[nTgtPlayerNum].gameObject.activeSelf)
        {
            arrCrushParticleSys[nTgtPlayerNum].gameObject.SetActive(true);
        }
        arrCrushParticleSys[nTgtPlayerNum].Play();

        PiggyEnvironmentMgr.ShowTargetingEffect(nTgtPlayerNum);

        // The other piggies then run 60 more steps of 0.075, 4.5 units, while the target stays
        // where it was hit.
        fMovingZFactor = 0.075f;

        for (int nAniIdx = 0; nAniIdx < 60; nAniIdx++)
        {
            for (int i = 0; i < nPlayerNum; i++)
            {
                if (i != nTgtPlayerNum)
                {
                    PiggyEnvironmentMgr.RunningPiggy(i, -fMovingZFactor);
                }
            }
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        // The target piggy is left in place here; FinishGameAnimation returns it later.
        for(int i = 0; i < nPlayerNum; i++)
        {
            if(i != nTgtPlayerNum)
            {
                PiggyEnvironmentMgr.SetReadyPosition(i);
            }
        }
        PiggyEnvironmentMgr.SetPiggyIdleAnimation();

        InfoCanvasMgr.ShowResultPanel(CanvasMode.RunningGame, nTgtPlayerNum);

        yield return null;
    }

    IEnumerator FinishGameAnimation()
    {
        // 50 steps of 0.02 lower the target's obstacle by 1.0 unit, undoing the rise in
        // GameAnimation.
        yield return YieldInstructionCache.WaitForSeconds(0.7f);

        float fMovingYFactor = 0.02f;

        for (int nAniIdx = 0; nAniIdx < 50; nAniIdx++)
        {
            arrObstacleObj[nTgtPlayerNum].transform.position -= new Vector3(0.0f, fMovingYFactor, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        Vector3 vctObstaclePos = arrObstacleObj[nTgtPlayerNum].transform.position;

        // Snap to -1 to clear float drift from the stepwise move.
        vctObstaclePos.y = -1;

        arrObstacleObj[nTgtPlayerNum].transform.position = vctObstaclePos;

        PiggyEnvironmentMgr.HideCryLook(nTgtPlayerNum);

        yield return YieldInstructionCache.WaitForSeconds(0.5f);

        // Only the target piggy is sent back, since GameAnimation already reset the others.
        PiggyEnvironmentMgr.PiggyMoveToReadyPosition(CanvasMode.RunningGame, nTgtPlayerNum);

        yield return null;
    }
}
