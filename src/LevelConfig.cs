/// <summary>
/// Field list matches LevelData one for one; change both together.
/// </summary>
public class LevelConfig {
	public int id;//关卡编号
    public int levelType;//关卡类型 0-普通 1-精英 2-迷宫 3-闯关
    public int recommendGunId;//推荐炮台
    /// <summary>
    /// Experience and gold differ by difficulty; card counts below do not.
    /// </summary>
    public int simplelevelExp;//简单难度人物经验
    public int nightmarelevelExp;//噩梦难度人物经验
    public int simplelevelGold;//简单难度金币
    public int nightmarelevelGold;//噩梦难度金币
    public int primaryExpCard;//初级经验卡
    public int middleExpCard;//中级卡
    public int advanceExpCard;//高级卡
    public int primaryTrainCard;//初级培养卡
    public int middleTrainCard;//中级培养卡
    public int advanceTrainCard;//高级授权卡
}
