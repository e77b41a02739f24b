/*
 * Three roles, numbered implicitly player 0, enemy 1 and hostage 2, in declaration order.
 */
using UnityEngine;

public enum ManType
{
    player,
    enemy,
    hostage
}
