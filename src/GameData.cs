/*
 * Shared enums naming the active canvas or minigame, a character's animation state, and graphics
 * quality.
 */
using UnityEngine;

public enum CanvasMode
{
    None,
    Start,
    Home,
    CardGame,
    RunningGame,
    PushWallGame,
    GiftGame,
    ChickenGame,
}

public enum AnimationMode
{
    None,
    Idle,
    Walk,
    Run,
}

public enum GraphicQuality
{
    Low,
    Medium,
    High,
}
