/*
 * Inspector-set stats for one gun (type, ID, damage, headshot multiplier defaulting to 2, crit
 * rate, magazine, fire interval, reload, accuracy, recoil, priority). The class holds no logic.
 */
using UnityEngine;
using LitJson;

public class GunDataS : MonoBehaviour
{

    //枪的类型
    public GunType m_gunType;

    //枪的ID，用于存取武器信息
    public int m_gunID;

    //当前枪的子弹伤害
    public float m_damage;

    //爆头倍率
    public float m_criTimes = 2;

    //暴击几率
    public float m_criticalHitRate;

    //弹夹容量
    public int m_magazineSize;

    //子弹间隔时间
    public float m_timeBetweenTwoBullets;

    //换弹时间
    public float m_changeMagazineTime;

    //准确系数
    public float m_accurate;

    //开火后，子弹偏移的量；后坐力
    public float m_recoil;

    //优先级，相同则为同类别武器，未发射武器的优先级小于已发射武器
    public int m_priorityLevel;

    public ShootTypeS m_shootType;

}
