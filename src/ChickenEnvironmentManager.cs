/*
 * Runs a chicken round: the chicken crosses towards lower x, a random player is chosen, and on the
 * game pass it drops poo on that player's piggy. ReadyToGame sets the player count and camera x
 * and must precede the others; ResetChicken repeats the crossing with a new pick. FinishGame
 * clears the poo with a particle burst and returns to the home canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenEnvironmentManager : MonoBehaviour
{
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public InformationCanvasManager InfoCanvasMgr;
    public GameCanvasManager GameCanvasMgr;
    public PiggyEnvironmentManager PiggyEnvironmentMgr;

    public Transform ChickenTrans;
    /// <summary>
    /// Poo objects and hide-poo particles are matched by player index, so both arrays need at least
    /// as many entries as players; Awake walks arrPooObj's length over both.
    /// </summary>
    public GameObject[] arrPooObj;
    public ParticleSystem[] arrHidePooParticleSys;

    int nPlayerNum;
    int nTgtPlayerNum;
    float fCameraXPos;

    private void Awake()
    {
        for (int i = 0; i < arrPooObj.Length; i++)
        {
            arrPooObj[i].SetActive(false);
            arrHidePooParticleSys[i].gameObject.SetActive(false);
        }
    }

    public void ReadyToGame()
    {
        nPlayerNum = PiggyEnvironmentMgr.GetPlayerNumber();

        fCameraXPos = Camera.main.transform.position.x;
        Vector3 vctChickenPos = ChickenTrans.position;
        vctChickenPos.x = fCameraXPos + 10.0f;
        ChickenTrans.position = vctChickenPos;

        StartCoroutine(ReadyToGameAnimation(false));
    }

    public void ResetChicken()
    {
        StartCoroutine(ReadyToGameAnimation(true));
    }

    void SetTargetPlayer()
    {
        // The int Random.Range excludes the upper bound, giving 0 to nPlayerNum - 1.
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

    #region Animation
    IEnumerator ReadyToGameAnimation(bool bResetFlag)
    {
        SoundMgr.PlayChickenSound();

        float fMoveXFactor = 0.05f;
        // 400 steps of 0.05 move the chicken 20 units, from camera x + 10 to camera x - 10, before
        // it is put back at the start.
        for (int nAniIdx = 0; nAniIdx < 400; nAniIdx++)
        {
            ChickenTrans.position -= new Vector3(fMoveXFactor, 0.0f, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        Vector3 vctChickenPos = ChickenTrans.position;
        vctChickenPos.x = fCameraXPos + 10.0f;
        ChickenTrans.position = vctChickenPos;

        SetTargetPlayer();

        if (bResetFlag == true)
            GameCanvasMgr.FinishReset();
        else
        {
            yield return YieldInstructionCache.WaitForSeconds(0.5f);
            GameMgr.ShowGameCanvas();
        }

        yield return null;
    }

    IEnumerator GameAnimation()
    {
        SoundMgr.PlayChickenSound();

        Vector3 vctTgtPiggyPos = PiggyEnvironmentMgr.GetPiggyPosition(nTgtPlayerNum);
        bool bPoo = false;

        float fMoveXFactor = 0.05f;
        for (int nAniIdx = 0; nAniIdx < 400; nAniIdx++)
        {
            ChickenTrans.position -= new Vector3(fMoveXFactor, 0.0f, 0.0f);
            if(bPoo == false)
            {
                // Fires once, on the first step the chicken passes the target piggy's x; bPoo
                // blocks repeats for the rest of the run.
                float fDiffer = ChickenTrans.position.x - vctTgtPiggyPos.x;
                if(fDiffer < 0.0f)
                {
                    SoundMgr.PlayPooSound();

                    bPoo = true;
                    arrPooObj[nTgtPlayerNum].SetActive(true);

                    PiggyEnvironmentMgr.ShowTargetingEffect(nTgtPlayerNum);
                }
            }
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        // The result panel appears only after all 400 steps, at least four seconds.
        InfoCanvasMgr.ShowResultPanel(CanvasMode.ChickenGame, nTgtPlayerNum);

        yield return null;
    }

    IEnumerator FinishGameAnimation()
    {
        SoundMgr.PlayGiftOpeningSound();
        // The particle object is inactive after Awake until its first use, so it is turned on
        // before Play.
        if (arrHidePooParticleSys[nTgtPlayerNum].gameObject.activeSelf == false)
            arrHidePooParticleSys[nTgtPlayerNum].gameObject.SetActive(true);
        arrHidePooParticleSys[nTgtPlayerNum].Play();
        arrPooObj[nTgtPlayerNum].SetActive(false);

        Vector3 vctPooPos = arrPooObj[nTgtPlayerNum].transform.position;
        // Puts the hidden poo back at y = 2.5 before it is next shown.
        vctPooPos.y = 2.5f;
        arrPooObj[nTgtPlayerNum].transform.position = vctPooPos;

        yield return YieldInstructionCache.WaitForSeconds(0.5f);

        PiggyEnvironmentMgr.HideCryLook(nTgtPlayerNum);

        yield return YieldInstructionCache.WaitForSeconds(0.5f);

        GameMgr.ShowCanvas(CanvasMode.Home);

        yield return null;
    }
    #endregion
}
