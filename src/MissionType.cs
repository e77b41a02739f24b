/*
 * Mission kinds, numbered implicitly as Normal 0 and Boss 1, in declaration order.
 */
using UnityEngine;

public enum MissionType
{
    Normal,
    Boss
}
