using UnityEngine;

/// <summary>
/// 赛车齿轮组旋转效果
/// description:根据赛车速度设置齿轮组的旋转速度
/// </summary>
public class CarGearRotation : MonoBehaviour
{
    /// <summary>
    /// 齿轮1，需要调用Rotation.cs脚本
    /// </summary>
    public Rotation rotation1;

    /// <summary>
    /// 齿轮2，需要调用Rotation.cs脚本
    /// </summary>
    public Rotation rotation2;

    /// <summary>
    /// 齿轮3，需要调用Rotation.cs脚本
    /// </summary>
    public Rotation rotation3;

    /// <summary>
    /// 引擎，获取RGKCarEngine的SpeedAsKM
    /// </summary>
    private RGKCar_Engine engine;

    /// <summary>
    /// 齿轮1最大旋转角速度
    /// </summary>
    public float maxAngularSpeed1 = 720;

    /// <summary>
    /// 齿轮2最大旋转角速度
    /// </summary>
    public float maxAngularSpeed2 = 720;

    /// <summary>
    /// 齿轮3最大旋转角速度
    /// </summary>
    public float maxAngularSpeed3 = 720;

    void Start()
    {
        engine = GetComponent<RGKCar_Engine>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rotation1 && engine)
        {
            // Speed in km/h is turned into a fraction of 100 and clamped by Lerp, so gears reach
            // full speed at 100 km/h and at 50 km/h turn at half the maximum.
            rotation1.rotateSpeed = Mathf.Lerp(0, maxAngularSpeed1, engine.SpeedAsKM / 100);
        }
        if (rotation2 && engine)
        {
            rotation2.rotateSpeed = Mathf.Lerp(0, maxAngularSpeed2, engine.SpeedAsKM / 100);
        }
        if (rotation3 && engine)
        {
            rotation3.rotateSpeed = Mathf.Lerp(0, maxAngularSpeed3, engine.SpeedAsKM / 100);
        }
    }
}
