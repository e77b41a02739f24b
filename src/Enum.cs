/*
 * Shared enumerations for object kinds, axes, action states, play and tween modes, and wrap,
 * orientation and end-point modes.
 */
using UnityEngine;

public enum ObjectType
{
	human,//角色
	goods,//其他景物
	sound,//效果
}

public enum Axis
{
		X = 0,
		Y = 1,
		Z = 2
}

public enum ActionType
{
		Standby = 0,
		Run = 1,
		Shoot = 2,
		Walk = 3,
		Aim = 4,
		Wait = 5,
		HoldBallLeft = 6,
		HoldBallRight = 7,
		FireBall = 8,
		open = 9,//打开gameobj
		close = 10,//关闭gameobj
		HouyangDeath = 11,
		TurnBackDeath = 12,
		GrovelDeath = 13,
		RunBow = 14,
		FireInTheHole = 15,
		HurtLarge = 16,
		HurtMiddle = 17,
		HurrLittle = 18,
		Provoke = 19,
		StandShootM4 = 20,
		Fall = 21,
		ReachGround = 22,
		/// <summary>
		/// Members after ReachGround continue implicitly, so Talk1 is 23, Talk2 24, Talk3 25 and
		/// Dizzy 26.
		/// </summary>
		Talk1,
		Talk2,
		Talk3,
		Dizzy
}

public enum PlayStyle
{
		Loop,
		Once
}

public enum AnimationCurveStyle
{
		Linear
}


public enum TweenType
{
		Once,
		Loop,
		PingPong
}

public enum eWrapMode
{
		ONCE,
		LOOP
}

public enum eOrientationMode
{
		NODE,
		TANGENT
}

public enum eEndPointsMode
{
		AUTO,
		AUTOCLOSED,
		EXPLICIT
}
