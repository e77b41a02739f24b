/*
 * Hostage action states, numbered implicitly from Squat at 0 to Die at 4.
 */
using UnityEngine;

public enum HostageActionType
{
    Squat,
    WaveHand,
    Run,
    FlyKiss,
    Die
}
