/*
 * Keeps one WaitForSeconds object per duration so coroutines reuse it instead of creating a new
 * one on every yield.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class YieldInstructionCache
{
    public static WaitForSeconds WaitForSeconds(float seconds)
    {
        WaitForSeconds wfs;
        if (!_timeInterval.TryGetValue(seconds, out wfs))
            _timeInterval.Add(seconds, wfs = new WaitForSeconds(seconds));
        return wfs;
    }
    /// <summary>
    /// Keys compare by exact float equality, so 0.2f and a computed value that differs in the last
    /// bit get separate entries.
    /// </summary>
    private static readonly Dictionary<float, WaitForSeconds> _timeInterval =
        new Dictionary<float, WaitForSeconds>(new FloatComparer());
    private class FloatComparer : IEqualityComparer<float>
    {
        bool IEqualityComparer<float>.Equals(float x, float y) { return x == y; }
        int IEqualityComparer<float>.GetHashCode(float obj) { return obj.GetHashCode(); }
    }
}
