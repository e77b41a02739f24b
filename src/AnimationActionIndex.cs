/// <summary>
/// Enumerations for gun kinds, magazine-change kinds, text styles and UI pages; every one except
/// PagePos numbers its members implicitly from 0.
/// </summary>
public enum GunType
{
    Pistol,     //手枪
    AssaultRifle,   //步枪
    ShotGun,        //散弹枪
    Missile,         //火箭筒
    Gatlin,//冲锋枪
}

public enum ChangeMagazineActoinType
{
    Pistol,     //手枪
    AssaultRifle,   //步枪
    ShotGun,        //散弹枪
    Missile,         //火箭筒
}

public enum TextType
{
    Normal,
    CriticalHit,
    ContinusoulyHeadShot,
    Blue,
}

public enum PagePos
{
    /// <summary>
    /// Starting at 0x01 makes shopPage 2, diamondPage 3 and so on, up to revivePage at 19.
    /// </summary>
    mainPage = 0x01,
    shopPage,
    diamondPage,
    rolePage,
    gunPage,
    vipPage,
    gunGiftPage,
    roleGiftPage,
    oneElementGiftPage,
    yongShiGiftPage,
    tuMoGiftPage,
    prepareStatePage1,
    advanceGunPage,
    upgradeGunPage,
    unLockManSkillPage,
    buyManSkillPage,
    buyWomanSkillPage,
    buyGoldPage,
    revivePage,
}
