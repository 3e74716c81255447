/*
 * Animates the front ground's vertical scale between 4 and 7 in 100 timed steps, then snaps it to
 * the exact target.
 */
using System.Collections;
using UnityEngine;

public class GroundEnvironmentManager : MonoBehaviour
{
    public GameObject FrontGroundObj;

    private float fTgtUpScaleY = 7.0f;
    private float fTgtDownScaleY = 4.0f;

    public void DownFrontGround()
    {
        StartCoroutine(FrontGroundAnimation(false));
    }

    public void UpFrontGround()
    {
        StartCoroutine(FrontGroundAnimation(true));
    }

    private IEnumerator FrontGroundAnimation(bool bUpFlag)
    {
        float fTgtScaleY = fTgtUpScaleY;
        float fScalingFactor = 0.03f;

        if (!bUpFlag)
        {
            fTgtScaleY = fTgtDownScaleY;
            fScalingFactor *= -1;
        }

        // 100 steps of 0.03 cover the 3.0 gap, for example 7 down to 4. Each 0.01 s wait lasts at
        // least one frame, so the animation takes about 100 frames.
        for (int nAniIdx = 0; nAniIdx < 100; nAniIdx++)
        {
            FrontGroundObj.transform.localScale += new Vector3(0, fScalingFactor, 0);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);
        }

        // Snapping removes rounding drift; if the scale did not start at the opposite target, this
        // line makes it jump.
        Vector3 vctScale = FrontGroundObj.transform.localScale;
        vctScale.y = fTgtScaleY;
        FrontGroundObj.transform.localScale = vctScale;

        yield return null;
    }
}
