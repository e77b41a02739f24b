/*
 * Suffixes match the values for the first four states, then Death1 is 4 and Death2 5.
 */
using UnityEngine;

public enum ShellActionType
{
    Stand_0,
    Shoot_1,
    Run_2,
    Walk_3,
    Death1,
    Death2
}
