/*
 * Action states, numbered implicitly from Standby at 0 to Dizzy at 7.
 */
using UnityEngine;

public enum BareHeadedActionType
{
    Standby,
    ExtractSword,
    Run,
    WaveSword,
    Hurt,
    Death1,
    Death2,
    Dizzy
}
