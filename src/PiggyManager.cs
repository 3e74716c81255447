/*
 * Drives one piggy character. It recolors and dresses the model for a chosen skin index, shows or
 * hides the crying face, and moves body parts or the whole transform in coroutines that apply a
 * fixed step after each short wait. Awake fills two parallel 20-entry color tables and paints
 * entry 0. SetPiggy picks another entry and repaints through UpdatePiggyObject. ShowAnimation is
 * the one switch between the looping idle, walk and run coroutines. The longer movement coroutines
 * report back to GameMgr when they end, through FinishRunForwardToStart or
 * ShowCanvas(CanvasMode.Home).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PiggyManager : MonoBehaviour
{
    //관리
    public int nPlayerIdx;
    public GameManager GameMgr;
    public SoundManager SoundMgr;

    //게임 관련 저금통 오브젝트
    public GameObject[] arrPiggyCostumeObj;

    //애니메이션을 돌일 저금통 부품 오브젝트
    public GameObject[] arrPiggyObjExceptFoot;
    /// <summary>
    /// Feet turned by the walk and run coroutines and reset by ShowAnimation. Indices 0 to 3 are
    /// read directly, so four entries are required.
    /// </summary>
    public GameObject[] arrPiggyFootObj;
    public GameObject CryLookObj;

    //색 관련
    public Renderer[] arrBodyTailRenderer;
    /// <summary>
    /// For ordinary skins, entries 0 and 2 take the skin color and entries 1 and 3 take the
    /// ear-nose color. Four entries are required.
    /// </summary>
    public Renderer[] arrEarRenderer;
    public Renderer[] arrEyeRenderer;
    /// <summary>
    /// Three entries are used. Entry 0 always takes the ear-nose table color. Entries 1 and 2 take
    /// the skin color, or white and the dark two-tone color for skin 16.
    /// </summary>
    public Renderer[] arrNoseRenderer;
    public Renderer MouseRenderer;

    /// <summary>
    /// Length of both color tables. A skin index outside 0..19 throws IndexOutOfRangeException in
    /// UpdatePiggyObject.
    /// </summary>
    private int nNumOfAllPiggy = 20;
    private Color[] arrPiggySkinColor;
    private Color[] arrPiggyEarNoseColor;

    /// <summary>
    /// Starts at 0, so Awake paints the first table entry until SetPiggy chooses another.
    /// </summary>
    private int nCurPiggyIdx;

    /// <summary>
    /// Read by the looping coroutines after each cycle to decide whether to leave the loop.
    /// </summary>
    private bool bFinishAni;

    /// <summary>
    /// Number of steps in half an idle bob. It also divides the 0.05 rise, so each half bob covers
    /// 0.05 in y whatever the count.
    /// </summary>
    private int nIdleAniCnt = 5;

    /// <summary>
    /// Captured in Awake from the scene placement. Both return-to-ready coroutines slide back to
    /// its z.
    /// </summary>
    private Vector3 vctReadyPos = Vector3.zero;

    public ParticleSystem SkullParticleSys;

    public ParticleSystem RunningSmokeParticleSys;

    /// <summary>
    /// Mode whose coroutine is currently running. ShowAnimation reads it to know what to stop, and
    /// it starts as the enum's zero value.
    /// </summary>
    private AnimationMode CurAniMode;

    void Awake()
    {
        // Both tables are indexed by skin number, and entry i of each describes the same skin.
        arrPiggySkinColor = new Color[nNumOfAllPiggy];
        arrPiggyEarNoseColor = new Color[nNumOfAllPiggy];

        // Components are given as 0..255 values divided by 255, because Unity's Color uses floats
        // in 0..1.
        arrPiggySkinColor[0] = new Color(254.0f / 255.0f, 225.0f / 255.0f, 198.0f / 255.0f);
        arrPiggySkinColor[1] = new Color(246.0f / 255.0f, 172.0f / 255.0f, 186.0f / 255.0f);
        arrPiggySkinColor[2] = new Color(254.0f / 255.0f, 225.0f / 255.0f, 198.0f / 255.0f);
        arrPiggySkinColor[3] = new Color(50.0f / 255.0f, 54.0f / 255.0f, 59.0f / 255.0f);
        arrPiggySkinColor[4] = Color.white;
        arrPiggySkinColor[5] = new Color(220.0f / 255.0f, 157.0f / 255.0f, 111.0f / 255.0f);
        arrPiggySkinColor[6] = new Color(149.0f / 255.0f, 100.0f / 255.0f, 69.0f / 255.0f);
        arrPiggySkinColor[7] = new Color(220.0f / 255.0f, 163.0f / 255.0f, 117.0f / 255.0f);
        arrPiggySkinColor[8] = new Color(254.0f / 255.0f, 225.0f / 255.0f, 198.0f / 255.0f);
        arrPiggySkinColor[9] = new Color(254.0f / 255.0f, 225.0f / 255.0f, 198.0f / 255.0f);
        arrPiggySkinColor[10] = new Color(220.0f / 255.0f, 157.0f / 255.0f, 111.0f / 255.0f);
        arrPiggySkinColor[11] = new Color(109.0f / 255.0f, 111.0f / 255.0f, 115.0f / 255.0f);
        arrPiggySkinColor[12] = new Color(149.0f / 255.0f, 100.0f / 255.0f, 69.0f / 255.0f);
        arrPiggySkinColor[13] = Color.white;
        arrPiggySkinColor[14] = new Color(119.0f / 255.0f, 79.0f / 255.0f, 57.0f / 255.0f);
        arrPiggySkinColor[15] = Color.white;
        arrPiggySkinColor[16] = Color.white;
        arrPiggySkinColor[17] = new Color(149.0f / 255.0f, 100.0f / 255.0f, 69.0f / 255.0f);
        arrPiggySkinColor[18] = new Color(106.0f / 255.0f, 165.0f / 255.0f, 74.0f / 255.0f);
        arrPiggySkinColor[19] = new Color(253.0f / 255.0f, 207.0f / 255.0f, 9.0f / 255.0f);

        arrPiggyEarNoseColor[0] = new Color(138.0f / 255.0f, 138.0f / 255.0f, 138.0f / 255.0f);
        arrPiggyEarNoseColor[1] = Color.white;
        arrPiggyEarNoseColor[2] = new Color(138.0f / 255.0f, 138.0f / 255.0f, 138.0f / 255.0f);
        arrPiggyEarNoseColor[3] = new Color(252.0f / 255.0f, 252.0f / 255.0f, 252.0f / 255.0f);
        arrPiggyEarNoseColor[4] = new Color(186.0f / 255.0f, 186.0f / 255.0f, 186.0f / 255.0f);
        arrPiggyEarNoseColor[5] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[6] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[7] = Color.white;
        arrPiggyEarNoseColor[8] = new Color(138.0f / 255.0f, 138.0f / 255.0f, 138.0f / 255.0f);
        arrPiggyEarNoseColor[9] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[10] = Color.white;
        arrPiggyEarNoseColor[11] = new Color(252.0f / 255.0f, 252.0f / 255.0f, 252.0f / 255.0f);
        arrPiggyEarNoseColor[12] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[13] = new Color(186.0f / 255.0f, 186.0f / 255.0f, 186.0f / 255.0f);
        arrPiggyEarNoseColor[14] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[15] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[16] = new Color(138.0f / 255.0f, 138.0f / 255.0f, 138.0f / 255.0f);
        arrPiggyEarNoseColor[17] = Color.white;
        arrPiggyEarNoseColor[18] = new Color(42.0f / 255.0f, 43.0f / 255.0f, 42.0f / 255.0f);
        arrPiggyEarNoseColor[19] = new Color(50.0f / 255.0f, 54.0f / 255.0f, 59.0f / 255.0f);

        // Read before any coroutine moves the piggy, so it holds the spot the piggy was placed at.
        vctReadyPos = this.transform.localPosition;

        // The color tables must be filled first, because this reads them at nCurPiggyIdx, which is
        // still 0.
        UpdatePiggyObject();

        // Both particle objects start hidden. ShowTargetingEffect and Run mode reactivate them
        // when needed.
        SkullParticleSys.gameObject.SetActive(false);
        RunningSmokeParticleSys.gameObject.SetActive(false);
    }

    /// <summary>
    /// Skin 16 deactivates this object, but its transform still reports a position.
    /// </summary>
    public Vector3 GetBodyCubePosition()
    {
        return arrBodyTailRenderer[0].gameObject.transform.position;
    }

    //Outer Function
    public void SetPiggy(int nPiggyIdx)
    {
        // No range check is done here, so an index outside 0..19 throws in the color lookup that
        // follows.
        nCurPiggyIdx = nPiggyIdx;
        UpdatePiggyObject();
    }

    void UpdatePiggyObject()
    {
        // Visibility is restored first, so a skin that hid the body or the eyes does not leave
        // them hidden after switching to another skin.
        arrBodyTailRenderer[0].gameObject.SetActive(true);
        arrEyeRenderer[0].gameObject.SetActive(true);
        arrEyeRenderer[1].gameObject.SetActive(true);

        Color SkinColor = arrPiggySkinColor[nCurPiggyIdx];
        Color EarNoseColor = arrPiggyEarNoseColor[nCurPiggyIdx];
        // Default eye and mouth color. Skins 3 and 7 override it in the switch below.
        Color EyeMouseColor = new Color(44.0f / 255.0f, 45.0f / 255.0f, 45.0f / 255.0f);

        // -1 matches no costume slot, so skins 0 and 3 end with every costume hidden.
        int nSpecialCostumeIdx = -1;
        // From skin 4 upward the costume slot is the skin index minus 2; skins 1 and 2 map to
        // slots 0 and 1. For example, skin 7 selects slot 5 and also white eyes and mouth.
        switch (nCurPiggyIdx)
        {
            case 1:
                nSpecialCostumeIdx = 0;
                break;
            case 2:
                nSpecialCostumeIdx = 1;
                break;
            case 3:
                EyeMouseColor = new Color(227.0f / 255.0f, 230.0f / 255.0f, 232.0f / 255.0f);
                break;
            case 4:
                nSpecialCostumeIdx = 2;
                break;
            case 5:
                nSpecialCostumeIdx = 3;
                break;
            case 6:
                nSpecialCostumeIdx = 4;
                break;
            case 7:
                nSpecialCostumeIdx = 5;
                EyeMouseColor = Color.white;
                break;
            case 8:
                nSpecialCostumeIdx = 6;
                break;
            case 9:
                // Skin 9 has no visible eyes. ShowCryLook keeps them hidden when the crying face
                // is turned off.
                arrEyeRenderer[0].gameObject.SetActive(false);
                arrEyeRenderer[1].gameObject.SetActive(false);
                nSpecialCostumeIdx = 7;
                break;
            case 10:
                nSpecialCostumeIdx = 8;
                break;
            case 11:
                nSpecialCostumeIdx = 9;
                break;
            case 12:
                nSpecialCostumeIdx = 10;
                break;
            case 13:
                nSpecialCostumeIdx = 11;
                break;
            case 14:
                nSpecialCostumeIdx = 12;
                break;
            case 15:
                nSpecialCostumeIdx = 13;
                break;
            case 16:
                // The hidden body part is still colored by the loop below.
                arrBodyTailRenderer[0].gameObject.SetActive(false);
                nSpecialCostumeIdx = 14;
                break;
            case 17:
                nSpecialCostumeIdx = 15;
                break;
            case 18:
                nSpecialCostumeIdx = 16;
                break;
            case 19:
                nSpecialCostumeIdx = 17;
                break;
        }

        // Every body renderer gets the skin color first. The skin-16 branch then overwrites
        // entries 2 and 4, so that skin needs at least five entries here.
        foreach (Renderer BodyTail in arrBodyTailRenderer)
        {
            // Renderer.material gives this renderer its own material instance, so objects sharing
            // the original material are not recolored.
            BodyTail.material.color = SkinColor;
        }

        //이 놈은 좀 특별함
        if (nCurPiggyIdx == 16)
        {
            // Skin 16 replaces the table colors with this dark color and white, alternating across
            // ears, eyes and nose. Only nose entry 0 keeps the table's ear-nose color.
            Color underEar = new Color(50.0f / 255.0f, 54.0f / 255.0f, 59.0f / 255.0f);
            Color TopEar = Color.white;
            arrBodyTailRenderer[2].material.color = underEar;
            arrBodyTailRenderer[4].material.color = underEar;
            arrEarRenderer[0].material.color = TopEar;
            arrEarRenderer[1].material.color = underEar;
            arrEarRenderer[2].material.color = underEar;
            arrEarRenderer[3].material.color = TopEar;
            arrEyeRenderer[0].material.color = underEar;
            arrEyeRenderer[1].material.color = TopEar;
            arrNoseRenderer[0].material.color = EarNoseColor;
            arrNoseRenderer[1].material.color = TopEar;
            arrNoseRenderer[2].material.color = underEar;
        }
        else //이외 좆잡놈들
        {
            // Every skin except 16 uses one pattern: ear entries 0 and 2 in the skin color,
            // entries 1 and 3 and nose entry 0 in the ear-nose color.
            arrEarRenderer[0].material.color = SkinColor;
            arrEarRenderer[1].material.color = EarNoseColor;
            arrEarRenderer[2].material.color = SkinColor;
            arrEarRenderer[3].material.color = EarNoseColor;
            arrEyeRenderer[0].material.color = EyeMouseColor;
            arrEyeRenderer[1].material.color = EyeMouseColor;
            arrNoseRenderer[0].material.color = EarNoseColor;
            arrNoseRenderer[1].material.color = SkinColor;
            arrNoseRenderer[2].material.color = SkinColor;
        }

        // The mouth always shares the eye color, so skins 3 and 7 change it too. Skin 16 keeps the
        // default.
        MouseRenderer.material.color = EyeMouseColor;

        // Every costume is switched off and only the matching slot is switched back on. With -1,
        // none ends up active.
        for (int i = 0; i < arrPiggyCostumeObj.Length; i++)
        {
            arrPiggyCostumeObj[i].SetActive(false);
            if (i == nSpecialCostumeIdx)
            {
                arrPiggyCostumeObj[i].SetActive(true);
            }
        }

        // Clears any crying face left from before. The eyes were already re-enabled at the top,
        // except where a case hid them.
        CryLookObj.SetActive(false);
    }

    /// <summary>
    /// The crying face replaces the eyes. Eyes are hidden while it shows and restored afterwards,
    /// except for skin 9, which never shows eyes.
    /// </summary>
    public void ShowCryLook(bool bShowFlag)
    {
        if (bShowFlag)
        {
            arrEyeRenderer[0].gameObject.SetActive(false);
            arrEyeRenderer[1].gameObject.SetActive(false);
        }
        else
        {
            //민들레가 아닌 이상의 경우는 모두 눈을 보이게 한다.
            if (nCurPiggyIdx != 9)
            {
                arrEyeRenderer[0].gameObject.SetActive(true);
                arrEyeRenderer[1].gameObject.SetActive(true);
            }
        }

        CryLookObj.SetActive(bShowFlag);
    }

    /// <summary>
    /// Starts or stops the turntable spin by coroutine name. Stopping snaps the world rotation to
    /// identity, so the piggy faces forward again.
    /// </summary>
    public void ShowShowingAnimation(bool bShowFlag)
    {
        if (bShowFlag)
        {
            StartCoroutine("ShowingAnimation");
        }
        else
        {
            StopCoroutine("ShowingAnimation");
            this.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    /// <summary>
    /// Works in two phases. First it undoes the previous mode: it stops that coroutine by name and
    /// zeroes the parts it moved, because the loops move parts in increments and a new loop would
    /// otherwise start from a displaced pose. Then it starts the requested mode. Asking for the
    /// current mode again restarts it from a clean pose.
    /// </summary>
    public void ShowAnimation(AnimationMode AniMode)
    {
        AnimationMode prevAniMode = CurAniMode;
        CurAniMode = AniMode;

        switch (prevAniMode)
        {
            case AnimationMode.Idle:
                StopCoroutine("IdleAnimation");

                for (int i = 0; i < arrPiggyObjExceptFoot.Length; i++)
                {
                    // Idle moves these parts in y, so zeroing their local positions removes a
                    // half-finished bob.
                    arrPiggyObjExceptFoot[i].transform.localPosition = Vector3.zero;
                }
                break;
            case AnimationMode.Walk:
                StopCoroutine("WalkAnimation");
                arrPiggyFootObj[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
                arrPiggyFootObj[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
                arrPiggyFootObj[2].transform.localRotation = Quaternion.Euler(Vector3.zero);
                arrPiggyFootObj[3].transform.localRotation = Quaternion.Euler(Vector3.zero);
                break;
            case AnimationMode.Run:
                // Stop ends new emission but keeps the object active, ready for the next run.
                RunningSmokeParticleSys.Stop();
                StopCoroutine("RunAnimation");
                arrPiggyFootObj[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
                arrPiggyFootObj[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
                arrPiggyFootObj[2].transform.localRotation = Quaternion.Euler(Vector3.zero);
                arrPiggyFootObj[3].transform.localRotation = Quaternion.Euler(Vector3.zero);
                break;
        }

        switch (CurAniMode)
        {
            case AnimationMode.Idle:
                StartCoroutine("IdleAnimation");
                break;
            case AnimationMode.Walk:
                StartCoroutine("WalkAnimation");
                break;
            case AnimationMode.Run:
                // Awake leaves the smoke object inactive, so it is activated before Play is
                // called.
                if (RunningSmokeParticleSys.gameObject.activeSelf == false)
                {
                    RunningSmokeParticleSys.gameObject.SetActive(true);
                }
                RunningSmokeParticleSys.Play();
                StartCoroutine("RunAnimation");
                break;
        }
    }

    /// <summary>
    /// Shows the running legs while RunForwardForStart moves the piggy. That coroutine switches to
    /// idle and notifies GameMgr when it ends.
    /// </summary>
    public void RunForwardToStart()
    {
        ShowAnimation(AnimationMode.Run);
        StartCoroutine("RunForwardForStart");
    }

    /// <summary>
    /// Only the two game modes start a return. Any other canvas mode does nothing.
    /// </summary>
    public void MoveToReadyPosition(CanvasMode Mode)
    {
        switch(Mode)
        {
            case CanvasMode.PushWallGame:
                StartCoroutine("MoveToReadyPositionAfterPushWallGame");
                break;
            case CanvasMode.RunningGame:
                StartCoroutine("MoveToReadyPositionAfterRunningGame");
                break;
        }        
    }

    /// <summary>
    /// Unity calls this when the piggy's collider is clicked or tapped. The game manager receives
    /// this piggy's slot.
    /// </summary>
    public void OnMouseDown()
    {
        GameMgr.OnTouchPiggy(nPlayerIdx);
    }

    /// <summary>
    /// Reactivates the skull particle object hidden in Awake before each play.
    /// </summary>
    public void ShowTargetingEffect()
    {
        if(SkullParticleSys.gameObject.activeSelf == false)
        {
            SkullParticleSys.gameObject.SetActive(true);
        }

        SkullParticleSys.Play();
    }

    public void MoveToRunningStartPosition()
    {
        StartCoroutine("MoveToRunningStartPositionAnimation");
    }

    /// <summary>
    /// The eating coroutine hides the gift through GameMgr and starts the mouth animation
    /// alongside.
    /// </summary>
    public void EatGift()
    {
        StartCoroutine("EatingAnimation");
    }

    //Inner Function
    IEnumerator ShowingAnimation()
    {
        // Turns 0.5 degrees about the local up axis after each wait. Nothing inside stops the turn
        // except bFinishAni; ShowShowingAnimation(false) stops it from outside.
        while (true)
        {
            this.transform.Rotate(Vector3.up, 0.5f);
            yield return YieldInstructionCache.WaitForSeconds(0.01f);

            if (bFinishAni == true)
                break;
        }

        yield return null;
    }

    IEnumerator IdleAnimation()
    {
        // Each step moves 0.05 / 5 = 0.01. After five steps the sign flips, so the parts rise 0.05
        // and then fall 0.05 over ten waits of 0.05 s.
        float fMoveFactor = 0.05f / nIdleAniCnt;

        while (true)
        {
            int nAniIdx = 0;

            while (nAniIdx < nIdleAniCnt)
            {
                for (int i = 0; i < arrPiggyObjExceptFoot.Length; i++)
                {
                    arrPiggyObjExceptFoot[i].transform.localPosition += new Vector3(0, fMoveFactor, 0);
                }

                yield return YieldInstructionCache.WaitForSeconds(0.05f);
                ++nAniIdx;
            }

            // Flipping after each half returns the parts to their start height every two halves.
            fMoveFactor = fMoveFactor * -1;

            if (bFinishAni == true)
                break;
        }

        yield return null;
    }

    IEnumerator WalkAnimation()
    {
        // The first half swing takes 5 steps and every later one takes 10. At 4 degrees per step
        // the feet go from rest to 20 degrees, then swing 40 degrees to the opposite 20,
        // oscillating around rest.
        bool bFirst = true;

        int nAniCnt = 5;
        float fRotationFactor = 4.0f;

        while (true)
        {
            int nAniIdx = 0;

            while (nAniIdx < nAniCnt)
            {
                // Feet 0 and 2 turn against feet 1 and 3.
                arrPiggyFootObj[0].transform.Rotate(Vector3.left, fRotationFactor);
                arrPiggyFootObj[2].transform.Rotate(Vector3.left, fRotationFactor);
                arrPiggyFootObj[1].transform.Rotate(Vector3.right, fRotationFactor);
                arrPiggyFootObj[3].transform.Rotate(Vector3.right, fRotationFactor);

                yield return YieldInstructionCache.WaitForSeconds(0.05f);
                ++nAniIdx;
            }

            if(bFirst == true)
            {
                bFirst = false;
                nAniCnt = 10;
            }

            fRotationFactor = fRotationFactor * -1.0f;

            if (bFinishAni == true)
                break;
        }

        yield return null;
    }

    IEnumerator RunAnimation()
    {
        // Same scheme as walking, with 6-degree steps: 30 degrees first, then 60-degree swings
        // between plus and minus 30. Here feet 0 and 1 move together against feet 2 and 3.
        bool bFirst = true;

        int nAniCnt = 5;
        float fRotationFactor = 6.0f;

        while (true)
        {
            int nAniIdx = 0;

            while (nAniIdx < nAniCnt)
            {
                arrPiggyFootObj[0].transform.Rotate(Vector3.left, fRotationFactor);
                arrPiggyFootObj[1].transform.Rotate(Vector3.left, fRotationFactor);
                arrPiggyFootObj[2].transform.Rotate(Vector3.right, fRotationFactor);
                arrPiggyFootObj[3].transform.Rotate(Vector3.right, fRotationFactor);

                yield return YieldInstructionCache.WaitForSeconds(0.001f);
                ++nAniIdx;
            }

            if (bFirst == true)
            {
                bFirst = false;
                nAniCnt = 10;
            }

            fRotationFactor = fRotationFactor * -1.0f;

            if (bFinishAni == true)
                break;
        }

        yield return null;
    }

    IEnumerator RunForwardForStart()
    {
        // 250 steps of 0.03 on world x and z move the piggy 7.5 units down both axes, diagonally,
        // before it switches to idle.
        int nAniIdx = 0;
        while (nAniIdx < 250)
        {
            this.transform.position -= new Vector3(0.03f, 0, 0.03f);

            yield return YieldInstructionCache.WaitForSeconds(0.001f);
            ++nAniIdx;
        }

        ShowAnimation(AnimationMode.Idle);

        // Idle plays for half a second before the manager hears that the run-in is over.
        yield return YieldInstructionCache.WaitForSeconds(0.5f);
        
        GameMgr.FinishRunForwardToStart();

        yield return null;
    }

    IEnumerator MoveToReadyPositionAfterPushWallGame()
    {
        // Waits, then walks. It turns 180 degrees in ten 18-degree steps, slides to the ready z,
        // turns ten more steps to 360 and faces forward.
        yield return YieldInstructionCache.WaitForSeconds(0.5f);
        ShowAnimation(AnimationMode.Walk);

        this.transform.rotation = Quaternion.Euler(Vector3.zero);

        int nAniIdx = 0;
        while (nAniIdx < 10)
        {
            // Sets absolute angles instead of rotating by a delta, so the steps read 18, 36 up to
            // 180.
            this.transform.rotation = Quaternion.Euler(new Vector3(0, (nAniIdx + 1) * 18.0f, 0));

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        this.transform.rotation = Quaternion.Euler(new Vector3(0, 180.0f, 0));

        // The distance is split into 20 equal steps. For example, from z 2 to a ready z of 0, each
        // step is -0.1.
        float fMovingZFactor = (vctReadyPos.z - this.transform.localPosition.z) / 20.0f;

        nAniIdx = 0;
        while (nAniIdx < 20)
        {
            this.transform.localPosition += new Vector3(0, 0, fMovingZFactor);

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        // Snaps z to the ready value, because the summed float steps can miss it slightly.
        Vector3 vctPiggyPos = this.transform.localPosition;
        vctPiggyPos.z = vctReadyPos.z;
        this.transform.localPosition = vctPiggyPos;

        // No frame shows this reset: the loop below turns on from 180 to 360, ending facing forward.
        this.transform.rotation = Quaternion.Euler(Vector3.zero);

        nAniIdx = 0;
        while (nAniIdx < 10)
        {
            this.transform.rotation = Quaternion.Euler(new Vector3(0, 180.0f + (nAniIdx + 1) * 18.0f, 0));

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        this.transform.rotation = Quaternion.Euler(Vector3.zero);
        ShowAnimation(AnimationMode.Idle);
        // The home canvas appears only after the piggy is back and idle.
        GameMgr.ShowCanvas(CanvasMode.Home);

        yield return null;
    }

    IEnumerator MoveToRunningStartPositionAnimation()
    {
        // Turns around, runs to the fixed local z of 23.5 in 150 steps, then turns back to face
        // forward while idle.
        this.transform.rotation = Quaternion.Euler(Vector3.zero);

        int nAniIdx = 0;
        while (nAniIdx < 10)
        {
            this.transform.rotation = Quaternion.Euler(new Vector3(0, (nAniIdx + 1) * 18.0f, 0));

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        this.transform.rotation = Quaternion.Euler(new Vector3(0, 180.0f, 0));
        ShowAnimation(AnimationMode.Run);

        // For example, from z 0 each step is 23.5 / 150, about 0.157.
        float fMovingZFactor = (23.5f - this.transform.localPosition.z) / 150.0f;

        nAniIdx = 0;
        while (nAniIdx < 150)
        {
            this.transform.localPosition += new Vector3(0, 0, fMovingZFactor);

            // The name is hidden one third of the way, at step 50 of 150.
            if(nAniIdx == 50)
            {
                GameMgr.HidePiggyName(nPlayerIdx);
            }

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        Vector3 vctPiggyPos = this.transform.localPosition;
        vctPiggyPos.z = 23.5f;
        this.transform.localPosition = vctPiggyPos;

        // Idle starts before the turn back, so the final turn plays with the bobbing parts rather
        // than the running feet.
        ShowAnimation(AnimationMode.Idle);

        this.transform.rotation = Quaternion.Euler(Vector3.zero);

        nAniIdx = 0;
        while (nAniIdx < 10)
        {
            this.transform.rotation = Quaternion.Euler(new Vector3(0, 180.0f + (nAniIdx + 1) * 18.0f, 0));

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        this.transform.rotation = Quaternion.Euler(Vector3.zero);

        yield return null;
    }

    IEnumerator MoveToReadyPositionAfterRunningGame()
    {
        // No turn is made here. The piggy walks straight back to the ready z in 40 steps and keeps
        // its current rotation.
        ShowAnimation(AnimationMode.Walk);

        float fMovingZFactor = (vctReadyPos.z - this.transform.localPosition.z) / 40.0f;

        int nAniIdx = 0;
        while (nAniIdx < 40)
        {
            this.transform.localPosition += new Vector3(0, 0, fMovingZFactor);

            yield return YieldInstructionCache.WaitForSeconds(0.01f);
            ++nAniIdx;
        }

        Vector3 vctPiggyPos = this.transform.localPosition;
        vctPiggyPos.z = vctReadyPos.z;
        this.transform.localPosition = vctPiggyPos;

        ShowAnimation(AnimationMode.Idle);
        GameMgr.ShowCanvas(CanvasMode.Home);

        yield return null;
    }

    IEnumerator EatingAnimation()
    {
        // Lunges 0.5 toward negative z and returns after 0.3 s. The mouth coroutine keeps running
        // on its own for 11 × 0.3 = 3.3 s.
        this.transform.localPosition -= new Vector3(0, 0, 0.5f);
        GameMgr.HideGift(nPlayerIdx);

        StartCoroutine("MouseAnimation");

        yield return YieldInstructionCache.WaitForSeconds(0.3f);
        this.transform.localPosition += new Vector3(0, 0, 0.5f);

        yield return null;
    }

    IEnumerator MouseAnimation()
    {
        SoundMgr.PlayGiftEatingSound();

        // The original scale is saved so the mouth can be restored after chewing.
        Vector3 vctOrgMouseScale = MouseRenderer.gameObject.transform.localScale;

        Vector3 vctMouseScale = vctOrgMouseScale;

        // Steps 0 to 10 alternate the y scale between 0.08 on even steps and 0.2 on odd steps, so
        // the mouth starts and ends at 0.08, each held for 0.3 s.
        for(int nIdx = 0; nIdx < 11;++nIdx)
        {
            if(nIdx%2 == 0)
            {
                vctMouseScale.y = 0.08f;
            }
            else
            {
                vctMouseScale.y = 0.2f;
            }

            MouseRenderer.gameObject.transform.localScale = vctMouseScale;
            yield return YieldInstructionCache.WaitForSeconds(0.3f);
        }

        MouseRenderer.gameObject.transform.localScale = vctOrgMouseScale;

        yield return null;
    }
}
