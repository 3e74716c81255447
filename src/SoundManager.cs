/*
 * Plays music and effect clips through the AudioSource components on this object. The first source
 * plays one randomly chosen BGM clip at 0.3 volume. The second plays every effect with PlayOneShot
 * so effects can overlap. Each method uses a fixed index into arrEffectSound, so the inspector
 * array needs at least 23 clips in that order and the object needs at least two AudioSources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] arrBGM;
    public AudioClip[] arrEffectSound;

    AudioSource[] arrAudioSrc;

    void Awake()
    {
        // Component order on the object decides which source is music (index 0) and which is
        // effects (index 1).
        arrAudioSrc = GetComponents<AudioSource>();
    }
    void Start()
    {
        // Integer Random.Range excludes the maximum, so any BGM index is possible; an empty arrBGM
        // gives index 0, which does not exist.
        int nIdx = Random.Range(0, arrBGM.Length);

        arrAudioSrc[0].clip = arrBGM[nIdx];
        arrAudioSrc[0].volume = 0.3f;
        arrAudioSrc[0].Play();
    }

    public void PlayTouchSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[0]);
    }
    public void PlayPiggySound()
    {
        // Picks one of the five clips at indices 1 to 5.
        int nIdx = Random.Range(1, 6);
        arrAudioSrc[1].PlayOneShot(arrEffectSound[nIdx]);
    }
    public void PlayPiggyGroupSound(int nPlayerNum)
    {
        StartCoroutine(PiggyGroupSound(nPlayerNum));
    }
    public void PlayPiggyCrySound()
    {
        // Picks one of the four clips at indices 6 to 9.
        int nIdx = Random.Range(6, 10);
        arrAudioSrc[1].PlayOneShot(arrEffectSound[nIdx]);
    }
    public void PlayDropPiggySound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[10]);
    }
    public void PlayDropGiftBoxSound()
    {
        StartCoroutine("DropGiftBoxSound");
    }
    public void PlayUIShowingSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[11]);
    }
    public void PlayCrushPiggySound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[12]);
    }
    public void PlayCardSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[13]);
    }
    public void PlayCardMovingSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[14]);
    }
    public void PlayPushWallSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[15]);
    }
    public void PlayResetSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[16]);
    }
    public void PlayFinishGameSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[17]);
    }
    public void PlayGiftOpeningSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[18]);
    }
    public void PlayGiftExplosionSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[19]);
    }
    public void PlayGiftEatingSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[20]);
    }
    public void PlayChickenSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[21]);
    }
    public void PlayPooSound()
    {
        arrAudioSrc[1].PlayOneShot(arrEffectSound[22]);
    }

    IEnumerator DropGiftBoxSound()
    {
        yield return YieldInstructionCache.WaitForSeconds(1.0f);

        // Reuses the piggy drop clip at index 10, played 1 s after the request.
        arrAudioSrc[1].PlayOneShot(arrEffectSound[10]);
        yield return null;
    }

    /// <summary>
    /// One random piggy sound per player, 0.1 s apart; 4 players take about 0.4 s.
    /// </summary>
    IEnumerator PiggyGroupSound(int nPlayerNum)
    {
        for(int nIdx = 0; nIdx < nPlayerNum; nIdx++)
        {
            PlayPiggySound();
            yield return YieldInstructionCache.WaitForSeconds(0.1f);
        }

        yield return null;
    }
}
