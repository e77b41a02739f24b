/*
 * Shooting modes, numbered implicitly as once 0 and continuously 1, in declaration order.
 */
using UnityEngine;

public enum ShootTypeS
{
    once,
    continuously
}
