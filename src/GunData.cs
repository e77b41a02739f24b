/// <summary>
/// Field list matches GunConfig one for one; change both together.
/// </summary>
public class GunData {
    public int gunId;//炮台id 0~20编号
    /// <summary>
    /// Prices are plain ints with no bounds check.
    /// </summary>
    public string gunName;//炮台型号
    public int gunType;//炮台类型
    public int gunFireMode;//开火方式 0-连发 1-点一次触发一次
    public int gunDamage;// 伤害
    public int gunBullets;//子弹数量
    public float gunReloadTime; //装弹时间
    public float gunSpeed; //子弹速度
    public float gunPenetration; //穿透值
    public float gunCRI;//暴击几率
    public float gunRecoil;//后座
    public float gunPrecise; //精准度
    public int gunBuyGold;//氪炮购买炮台需消耗金币
    public int gunBuyDiamond;//充值炮台钻石
    public int gunPriority;
    public int gunFire;
}
