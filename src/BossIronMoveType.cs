/*
 * Nine move states, numbered implicitly from Walk at 0 to Squat at 8.
 */
using UnityEngine;

public enum BossIronMoveType
{
    Walk,
    LeftShoot,
    RightHand,
    Death,
    LeftHand,
    Shake,
    RightPunch,
    JumpPunch,
    Squat
}
