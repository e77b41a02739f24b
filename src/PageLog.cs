using UnityEngine;
//此log为玩家单次游戏时发送
//当跳转页面为失败页面时不发此log（在失败页面相应按钮上，发送失败页面的页面日志）
public class PageLog {
	/// <summary>
	/// Type 9 covers the failure panel, which otherwise sends no log.
	/// </summary>
	public int type ;//该日志记录跳转类型 ,1：一般页面跳转，2：商店半弹框页面跳转，3：返回主界面，4：解锁界面，5：结算界面跳转铁皮箱，6：结算界面跳转底部，7：结算界面按钮消失，8： 英雄死后出现即将要破纪录，9：失败面版死后弹出
	public string OriPage ;//用于表示跳转前所在页面
	public string GoalPage ;//用于表示跳转后所在的页面，限长128
	public string remark ;//对某些跳转的额外，简介说明 如：1：元素未解锁，2：已解锁未装备、3：已装备正在使用,4：充钱，5：找人支付，6：帮人支付
}
