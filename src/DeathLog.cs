using UnityEngine;
//此log为玩家单次死亡时发送
//当玩家使用复活道具时，会产生两条log记录（该日志type为3：复活时发送）
public class DeathLog {
	public int score ;//玩家本局游戏分数
	public int distance ;//玩家单次游戏距离
	public int capterLevel ;//玩家死亡时英雄关卡
	public int reviveCnt ;//玩家使用复活道具次数
	public string itemConsume ;//玩家本次游戏消耗的道具,多个消耗写序列如：1;2;3
	public int diamond ;//当玩家直接默认购买复活时使用的钻石
	/// <summary>
	/// Uses the PaymentResultCode values -1, 1 and 2.
	/// </summary>
	public int result;//玩家本局购买复活结果 ,-1：未付钱，1：付钱成功 ，2：付钱失败
	public string itemHave ;//玩家身上道具情况，用分号隔开，如：1;0;0,道具1为已拥有，道具2 未拥有...
	public int achieveStar ;//玩家本局游戏获得的星星
	public int coinGet ; //玩家本局游戏获得的金币
	public int capterTime ;//玩家当前死亡英雄关卡持续时间
	public int hard ;//玩家死亡时英雄关卡的难度
	public string heroProperty ;//玩家死亡时英雄关卡的属性
}
