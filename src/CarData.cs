/*
 * Keeps one car's match statistics and score. Each crash increases the current kill streak and
 * records the best streak, and each death resets the streak to zero.
 */
using UnityEngine;

/// <summary>
/// 比赛过程中的数据记录
/// </summary>
[System.Serializable]
public class CarData
{
    public int goal;
    public int firstTouch;
    private int mCrash;
    private int mDie;

    public int damage;//伤害

    public int maxKill;
    public int sucKill;

    public int useWeapons;//道具使用

    //有连斩概念
    public int crash
    {
        get { return mCrash; }
        set
        {
            mCrash = value;
            sucKill++;

            if (sucKill > maxKill)
            {
                maxKill = sucKill;
            }
        }
    }
    public int die
    {
        get { return mDie; }
        set
        {
            mDie = value;
            sucKill = 0;
        }
    }

    public int GetScore()
    {
        // e.g. 1 goal, 2 crashes and 355 damage give 1000 + 1000 + 35 = 2035, since damage is
        // divided as an integer.
        return this.goal * 1000 + this.crash * 500 + this.damage / 10;
    }
}
