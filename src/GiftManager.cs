/*
 * Controls one gift box. When the box is flagged as the target, OpenGiftBox blows it up; otherwise
 * it pops open and shows one random gift model. ResetForNewGame hides the object and puts the
 * closed box back at a fixed drop height. HideGiftBoxForReset plays the showing particles, hides
 * the box, and resets it after 0.5 s. SetTargetFlag must be called before OpenGiftBox to pick the
 * branch.
 */
using System.Collections;
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    public GameObject GiftBoxParentObj;
    public GameObject GiftParentObj;

    public GameObject[] arrGiftObj;

    public ParticleSystem ShowingParticleSys;
    public ParticleSystem ExplosionParticleSys;

    private Rigidbody GiftRigidBody;

    private bool bTgtFlag;

    private void Awake()
    {
        // Needs a Rigidbody on the same object; the target branch and ResetForNewGame switch its
        // gravity.
        GiftRigidBody = GetComponent<Rigidbody>();

        for (int nIdx = 0; nIdx < arrGiftObj.Length; nIdx++)
        {
            arrGiftObj[nIdx].SetActive(false);
        }

        GiftParentObj.SetActive(false);

        ShowingParticleSys.gameObject.SetActive(false);
        ExplosionParticleSys.gameObject.SetActive(false);
    }

    public void SetTargetFlag(bool bTarget)
    {
        bTgtFlag = bTarget;
    }

    public void HideGiftBoxForReset()
    {
        StartCoroutine("HideGiftBoxForResetAnimation");
    }

    public void OpenGiftBox()
    {
        StartCoroutine("OpenGiftBoxAnimation");
    }

    public void ResetForNewGame()
    {
        // Turning the object off also stops any coroutine running on it, including
        // HideGiftBoxForResetAnimation, which calls this method.
        gameObject.SetActive(false);

        GiftBoxParentObj.SetActive(true);

        for (int nIdx = 0; nIdx < arrGiftObj.Length; nIdx++)
        {
            arrGiftObj[nIdx].SetActive(false);
        }

        GiftParentObj.SetActive(false);

        ShowingParticleSys.gameObject.SetActive(false);
        ExplosionParticleSys.gameObject.SetActive(false);

        // Undoes the gravity switch-off from the target branch; with y set to 6, the box starts
        // from that height when it is turned back on.
        GiftRigidBody.useGravity = true;

        Vector3 vctPos = transform.position;
        vctPos.y = 6.0f;
        transform.position = vctPos;
    }

    private IEnumerator HideGiftBoxForResetAnimation()
    {
        // A particle system does not play while its GameObject is inactive, so the object is
        // turned on first.
        if(!ShowingParticleSys.gameObject.activeSelf)
        {
            ShowingParticleSys.gameObject.SetActive(true);
        }

        ShowingParticleSys.Play();
        GiftBoxParentObj.SetActive(false);

        yield return YieldInstructionCache.WaitForSeconds(0.5f);

        ResetForNewGame();

        yield return null;
    }

    private IEnumerator OpenGiftBoxAnimation()
    {
        if (bTgtFlag)
        {
            // Gravity is turned off only for the target box and stays off until ResetForNewGame.
            GiftRigidBody.useGravity = false;

            if (!ExplosionParticleSys.gameObject.activeSelf)
            {
                ExplosionParticleSys.gameObject.SetActive(true);
            }

            ExplosionParticleSys.Play();
        }
        else
        {
            if (!ShowingParticleSys.gameObject.activeSelf)
            {
                ShowingParticleSys.gameObject.SetActive(true);
            }

            ShowingParticleSys.Play();
        }

        GiftBoxParentObj.SetActive(false);

        if (!bTgtFlag)
        {
            yield return YieldInstructionCache.WaitForSeconds(0.2f);

            GiftParentObj.SetActive(true);

            // arrGiftObj needs at least one entry, because Random.Range(0, 0) returns 0, which
            // would index an empty array.
            int nGiftObjIdx = Random.Range(0, arrGiftObj.Length);
            arrGiftObj[nGiftObjIdx].SetActive(true);
        }

        yield return null;
    }
}
