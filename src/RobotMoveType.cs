/*
 * Robot move states, numbered implicitly from Stand at 0 to Death at 4.
 */
using UnityEngine;

public enum RobotMoveType
{
    Stand,
    Walk,
    Fly,
    Land,
    Death
}
