/*
 * Drives the title screen. ShowStartText plays a particle burst with a drop sound after 1.3 s, and
 * after 2 s shows the start text and enables touch; from then on the text blinks. OnTouchScreen
 * ignores touches until that point; afterwards it plays a sound, stops the blinking, hides the
 * text and switches to the Home canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartCanvasManager : MonoBehaviour
{
    public GameManager GameMgr;
    public SoundManager SoundMgr;
    public ParticleSystem ShowParticleSys;
    public Text StartText;

    /// <summary>
    /// Set true only by StartTextAnimation, 2 s after ShowStartText.
    /// </summary>
    bool bCheckTouch;
    bool bFinishAni;
    
    void Start()
    {
        ShowParticleSys.Stop();
        StartText.gameObject.SetActive(false);
    }
    
    public void ShowStartText()
    {
        StartCoroutine("ShowParticle");
        StartCoroutine("StartTextAnimation");
    }
    public void OnTouchScreen()
    {
        if(bCheckTouch)
        {
            SoundMgr.PlayTouchSound();

            // Stopping by name works because ShowStartText started this coroutine by its string
            // name.
            StopCoroutine("StartTextAnimation");
            StartText.gameObject.SetActive(false);
            GameMgr.ShowCanvas(CanvasMode.Home);
        }
    }
    IEnumerator ShowParticle()
    {
        yield return YieldInstructionCache.WaitForSeconds(1.3f);

        SoundMgr.PlayDropPiggySound();
        ShowParticleSys.Play();
        yield return null;
    }

    IEnumerator StartTextAnimation()
    {
        yield return YieldInstructionCache.WaitForSeconds(2.0f);
        StartText.gameObject.SetActive(true);
        bCheckTouch = true;
        yield return YieldInstructionCache.WaitForSeconds(1.0f);

        bool bShowFlag = false;
        
        // Each cycle keeps the text visible for 1 s and hidden for 0.5 s, starting hidden after
        // the first 1 s visible pause.
        while(true)
        {
            StartText.gameObject.SetActive(bShowFlag);

            if (bShowFlag)
            {
                yield return YieldInstructionCache.WaitForSeconds(1.0f);
            }
            else
            {
                yield return YieldInstructionCache.WaitForSeconds(0.5f);
            }
            bShowFlag = !bShowFlag;

            if(bFinishAni)
            {
                break;
            }
        }

        yield return null;
    }
}
