/*
 * Animates a single card: flipping it face up, sliding it between its start position, a shared
 * gathering point and a dealt spot, and swapping its front material. The start position is
 * captured in Awake, and the dealt spot reuses its x with y = 2.5. Each public method only starts
 * a coroutine and returns, so callers time the steps with their own waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardManager : MonoBehaviour
{
    public SoundManager SoundMgr;

    /// <summary>
    /// The renderer at index 0 is the one given the front material, so the card's front must come
    /// first among its child renderers.
    /// </summary>
    Renderer[] arrCardRenderer;
    Vector3 vctOrgPos = Vector3.zero;

    void Awake()
    {
        arrCardRenderer = GetComponentsInChildren<Renderer>();
        vctOrgPos = transform.position;
    }

    public void SetFrontCardMaterial(Material FrontCardMat)
    {
        arrCardRenderer[0].material = FrontCardMat;
    }

    public void MoveToSettingPosition()
    {
        StartCoroutine("MoveToSettingPositionAnimation");
    }

    public void MoveToCardHomePosition(Vector3 vctCardHomeGuidePos)
    {
        StartCoroutine(MoveToCardHomePositionAnimation(vctCardHomeGuidePos));
    }

    public void OpenCard()
    {
        StartCoroutine("OpenCardAnimation");
    }

    public void MoveToOriginalPosition()
    {
        StartCoroutine("MoveToOriginalPositionAnimation");
    }

    #region Animation
    IEnumerator MoveToSettingPositionAnimation()
    {
        Vector3 vctSettingPos = vctOrgPos;
        vctSettingPos.y = 2.5f;
        Vector3 vctCurPos = transform.position;
        // Each step is one twentieth of the gap, so after 20 steps the card reaches the target;
        // e.g. from y 0 to 2.5 each step subtracts -0.125. The final assignment removes float
        // drift.
        float fMovingXFactor = (vctCurPos.x - vctSettingPos.x) / 20.0f;
        float fMovingYFactor = (vctCurPos.y - vctSettingPos.y) / 20.0f;
        for (int nAniIdx = 0; nAniIdx < 20; nAniIdx++)
        {
            transform.position -= new Vector3(fMovingXFactor, fMovingYFactor, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }
        transform.position = vctSettingPos;

        yield return null;
    }

    IEnumerator MoveToCardHomePositionAnimation(Vector3 vctCardHomeGuidePos)
    {
        Vector3 vctCurPos = transform.position;
        float fMovingXFactor = (vctCurPos.x - vctCardHomeGuidePos.x) / 20.0f;
        float fMovingYFactor = (vctCurPos.y - vctCardHomeGuidePos.y) / 20.0f;
        for (int nAniIdx = 0; nAniIdx < 20; nAniIdx++)
        {
            transform.position -= new Vector3(fMovingXFactor, fMovingYFactor, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }
        transform.position = vctCardHomeGuidePos;

        yield return null;
    }

    IEnumerator OpenCardAnimation()
    {
        SoundMgr.PlayCardMovingSound();

        // Turns 24×45 = 1080°, 24×30 = 720° and 18×10 = 180° about y, 1980° in all, slowing as it
        // goes; the net half turn leaves the card 180° from where it began, and the last line sets
        // that exactly.
        float fRotationFactor = 45;
        for (int nAniIdx = 0; nAniIdx < 24; nAniIdx++)
        {
            transform.Rotate(Vector3.up, fRotationFactor);
            yield return YieldInstructionCache.WaitForSeconds(0.001f);
        }

        SoundMgr.PlayCardMovingSound();
        fRotationFactor = 30;
        for (int nAniIdx = 0; nAniIdx < 24; nAniIdx++)
        {
            transform.Rotate(Vector3.up, fRotationFactor);
            yield return YieldInstructionCache.WaitForSeconds(0.005f);
        }

        SoundMgr.PlayCardMovingSound();
        fRotationFactor = 10.0f;
        for (int nAniIdx = 0; nAniIdx < 18; nAniIdx++)
        {
            transform.Rotate(Vector3.up, fRotationFactor);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));

        yield return null;
    }

    IEnumerator MoveToOriginalPositionAnimation()
    {
        // Dips 0.1 units, then lifts 3.4 units, before snapping back to the Awake position and
        // clearing the flip rotation.
        float fMovingYFactor = 0.01f;
        for (int nAniIdx = 0; nAniIdx < 10; nAniIdx++)
        {
            transform.position -= new Vector3(0.0f, fMovingYFactor, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        fMovingYFactor = 0.17f;
        for (int nAniIdx = 0; nAniIdx < 20; nAniIdx++)
        {
            transform.position += new Vector3(0.0f, fMovingYFactor, 0.0f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        transform.position = vctOrgPos;
        transform.rotation = Quaternion.Euler(Vector3.zero);

        yield return null;
    }
    #endregion
}
