/*
 * Checks effects that play out over game time, each test moving the engine's shared clock with
 * Engine.Advance: particles that switch off or are destroyed once done, a gift box turning while
 * its game runs, and a piggy's show-off spin. The first test builds its particle objects right
 * after Engine.Reset; the others go through a host on the home screen.
 */
using UnityEngine;
using Xunit;

public class EffectTests : HostTestBase
{
    static GameObject NewParticleObj(bool bOnlyDeactivate)
    {
        GameObject ParticleObj = new GameObject("Particle");
        ParticleObj.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = bOnlyDeactivate;
        ParticleObj.GetComponent<ParticleSystem>().Play();
        return ParticleObj;
    }

    [Fact]
    public void AutoDestructParticleGoesOffOrIsDestroyedOnceItsEffectIsDone()
    {
        Engine.Reset();
        GameObject DeactivatedObj = NewParticleObj(true);
        GameObject DestroyedObj = NewParticleObj(false);

        Engine.Advance(0.5f);
        Assert.True(DeactivatedObj.activeSelf);
        // This compares through the engine's null check: a destroyed object equals null even
        // though the variable still holds it.
        Assert.True(DestroyedObj != null);

        Engine.Advance(1.0f);
        Assert.False(DeactivatedObj.activeSelf);
        Assert.True(DeactivatedObj != null);
        Assert.True(DestroyedObj == null);

        // Switched on again, it plays and goes off again.
        DeactivatedObj.SetActive(true);
        // Play is called again after the object is switched back on, and 1.5 s is again enough for
        // the effect to finish.
        DeactivatedObj.GetComponent<ParticleSystem>().Play();
        Engine.Advance(1.5f);
        Assert.False(DeactivatedObj.activeSelf);
    }

    [Fact]
    public void GiftTurnsAtItsDegreesASecond()
    {
        GameHost Host = StartAtHome();
        Host.Run("gift");
        Host.Run("start");
        GameObject GiftObj = System.Array.Find(Host.Scene.arrGiftMgr[0].arrGiftObj, Obj => Obj.activeInHierarchy)
            ?? System.Array.Find(Host.Scene.arrGiftMgr[1].arrGiftObj, Obj => Obj.activeInHierarchy);
        float fStartY = GiftObj.transform.rotation.eulerAngles.y;

        Engine.Advance(1.0f);

        // The gift turns 90 degrees in one second. The modulo matches Euler's wrap into 0 to 360,
        // so a start of 300 expects 30, checked to two decimals.
        Assert.Equal((fStartY + 90.0f) % 360.0f, GiftObj.transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void ShowOffSpinTurnsAPiggyAndStoppingResetsItsRotation()
    {
        GameHost Host = StartAtHome();
        PiggyManager PiggyMgr = Host.Scene.arrPiggyMgr[0];

        PiggyMgr.ShowShowingAnimation(true);
        Engine.Advance(1.0f);
        Assert.InRange(PiggyMgr.transform.rotation.eulerAngles.y, 25.0f, 35.0f);

        PiggyMgr.ShowShowingAnimation(false);
        Engine.Advance(1.0f);
        Assert.Equal(0.0f, PiggyMgr.transform.rotation.eulerAngles.y);
    }
}
