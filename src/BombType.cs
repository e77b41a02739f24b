using UnityEngine;

/// <summary>
/// The numeric suffix matches each member's value.
/// </summary>
public enum BombType
{
  old_0,//老式炸弹
  new_1,  //新式炸弹
  electrical_2,//电弧炸弹
}
