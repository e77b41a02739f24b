/*
 * Human kinds whose name suffixes match their implicit values, 0 through 8.
 */
using UnityEngine;

public enum HumanType
{
    NanZhu_0,
    LvBing_1,
    Swat_2,
    HongTouJin_3,
    GuangTou_4,
    DunPaiBing_5,
    ShuangQiang_6,
    JiQiRen_7,
    TieNan_8,
}
