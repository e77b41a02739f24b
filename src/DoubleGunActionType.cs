/*
 * Eight action states, numbered implicitly from Stand at 0 to Death2 at 7.
 */
using UnityEngine;

public enum DoubleGunActionType
{
    Stand,
    Walk,
    Aim,
    Shoot,
    Provoke,
    Talk,
    Death1,
    Death2
}
