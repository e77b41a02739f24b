/*
 * Enemy kinds whose name suffixes match their implicit values, lvBing_0 through BossIron_8.
 */
using UnityEngine;

public enum EnemyType //一封装敌人类型
{
    lvBing_0,
    guangTou_1,
    BossEmitter_2,
    DoubleGun_3,
    Swat_4,
    RoitPolice_5,
    HongTouJin_6,
    Robot_7,
    BossIron_8,
}
