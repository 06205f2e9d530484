/*
 * Drives one car each frame. Update turns raw throttle and steer input into steer, throttle and
 * brake values and feeds them to the engine component. While the player car is alive, Update also
 * regenerates its boost fuel and health. FixedUpdate applies physics corrections: it rights a
 * slow, overturned car, pulls an airborne car down harder when it is high, pushes a car that is
 * just starting on the ground, stops a coasting one quickly and applies a steering assist. Boost
 * fuel sits behind a guarded property, and StartCar, StopCar, Die, Respawn and Reset switch the
 * car between its running, stopped and dead states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 汽车基类封装
/// </summary>
public class CarBase : MonoBehaviour
{
    /// <summary>
    /// 车的颜色
    /// </summary>
    internal TeamColor teamColor;
    /// <summary>
    /// 是否加速中
    /// </summary>
    internal bool isBoost = false;
    /// <summary>
    /// 加速设置，[-1，1]：[反方向，正方向]
    /// </summary>
    internal float throttleInput = 0;
    /// <summary>
    /// 方向盘改变
    /// </summary>
    internal float steerInput = 0;
    /// <summary>
    /// 用来刹车
    /// </summary>
    internal float brake = 0;
    /// <summary>
    /// 用来加速
    /// </summary>
    internal float throttle = 0;
    /// <summary>
    /// 方向盘控制
    /// </summary>
    internal float steer = 0;
    /// <summary>
    /// 手刹控制
    /// </summary>
    internal float handbrake = 0;
    /// <summary>
    /// Overwritten in Awake from carSetup.steerHelper; it scales both the yaw-rate target and the
    /// velocity rotation applied in ChangeRig2.
    /// </summary>
    internal float steerHelper = 1;
    internal float throttleSpeed = 0.5f;
    internal float throttleReleaseSpeed = 0.5f;
    internal float throttleSpeedOnVel = 5;
    internal float throttleReleaseSpeedOnVel = 0.1f;
    /// <summary>
    /// The steer* rates set how fast steer follows steerInput in DoUpdate when smoothSteering is
    /// on. The change per second is 1 / (base + onVel × speed), so a larger value or a higher speed
    /// means slower steering. The release pair applies while steer moves back toward zero.
    /// </summary>
    internal float steerReleaseSpeedOnVel = 0;
    internal float steerSpeed = 1.2f;
    internal float steerReleaseSpeed = 0.6f;
    internal float steerSpeedOnVel = 0.1f;
    /// <summary>
    /// Speeds up steering when steer is beyond the value implied by the direction of travel, e.g.
    /// steer 0.5, implied 0.1, factor 4 gives a rate multiplier of 1 + 0.4 × 4 = 2.6.
    /// </summary>
    internal float steerCorrectionFactor = 4f;
    protected bool smoothThrottle = false;
    /// <summary>
    /// False here, so unless it is set elsewhere, DoUpdate copies steerInput straight into steer.
    /// </summary>
    protected bool smoothSteering = false;
    /// <summary>
    /// 车上一帧的欧拉角y轴
    /// </summary>
    private float lastEulerAnglesY;
    /// <summary>
    /// 用于控制车辆打火开关
    /// </summary>
    private bool isFireOn = true;
    /// <summary>
    /// 车辆死亡时的帧
    /// </summary>
    internal int dieFrame = -1;
    /// <summary>
    /// 车辆是否死亡
    /// </summary>
    internal bool isDead = false;
    /// <summary>
    /// 是否是玩家操纵的车
    /// </summary>
    internal bool isPlayerCar = false;
    /// <summary>
    /// These component references are all filled in Awake from the same GameObject, and every later
    /// method relies on them.
    /// </summary>
    internal RGKCar_Setup carSetup;
    internal RGKCar_Wheel[] carWheels;
    internal RGKCar_Engine carEngine;
    internal CarHealth carHealth;
    internal Transform mTransform;
    internal Rigidbody mRigidbody;
    internal CarProps carProps;
    /// <summary>
    /// 关联到CarProps的2项
    /// </summary>
    internal bool getPower = false;//攻击力是否增加
    internal bool lifeBless = false;//生命值是否增加
    /// <summary>
    /// 火箭炮发射时间，CD
    /// </summary>
    internal bool weapnEffectTime = false;
    internal bool weapnCDTime = false;
    internal int npcIdx = 0;

    /// <summary>
    /// Written only through boostNum, so the replay guard, the cap and the UI update apply to every
    /// change.
    /// </summary>
    private float _boostNum;
    /// <summary>
    /// 用来进行氮气的储存，大于0时可以使用氮气进行加速并减少
    /// </summary>
    internal float boostNum
    {
        get
        {
            return this._boostNum;
        }
        set
        {
            // While a replay runs, every write is ignored, so stored fuel stays as it is.
            if (Singleton<Replay>.Instance.isReplay)
            {
                return;
            }
            // Caps at the setup's maximum, e.g. maxFuel 300 and value 350 store 300; there is no
            // lower bound here, AddBoost clamps at 0.
            float n = Mathf.Min(this.carSetup.maxFuel, value);
            // An unchanged value returns early, so the UI is only notified on real changes.
            if (n == this._boostNum)
            {
                return;
            }
            this._boostNum = n;
            if (this.isPlayerCar)
            {
                // Reports the fill ratio, e.g. 150 of 300 gives 0.5.
                GameManager.instance.gameWin.OnBoostValueChange(this._boostNum / this.carSetup.maxFuel);
            }
        }
    }

    internal bool isEnableCar = false;

    internal CarData carData;

    public CarRecord currentRecord;
    public CarRecord lastRecord;


    /// <summary>
    /// carSetup must be found here, because carWheels and steerHelper are read from it on the
    /// following lines.
    /// </summary>
    void Awake()
    {
        this.mTransform = base.transform;
        this.mRigidbody = base.rigidbody;
        this.carSetup = base.GetComponent(typeof(RGKCar_Setup)) as RGKCar_Setup;
        this.carEngine = base.GetComponent(typeof(RGKCar_Engine)) as RGKCar_Engine;
        this.carWheels = this.carSetup.Wheels;
        this.carHealth = base.GetComponent<CarHealth>();
        this.carProps = base.GetComponent<CarProps>();

        this.steerHelper = this.carSetup.steerHelper;

        this.carData = new CarData();
    }
    /// <summary>
    /// 初始化车辆
    /// </summary>
    internal void Init()
    {
        // The player's level bonus is added into carSetup.initFuel before boostNum reads it; the
        // setter then caps the total at maxFuel.
        if (this.isPlayerCar)
        {
            this.carSetup.initFuel += Singleton<CarManager>.Instance.playerLevelData.GetInitFuel();
        }
        this.boostNum = carSetup.initFuel;
    }

    internal void TutInitFuel()
    {
        // The maximum is raised first so the setter does not cap the 400 against a smaller
        // maxFuel.
        this.carSetup.maxFuel = 400;
        this.boostNum = 400;
    }

    protected void Update()
    {
        // isEnableCar is set by StartCar and cleared by StopCar, so input, regeneration and
        // effects only run between the two.
        if (this.isEnableCar)
        {
            this.DoUpdate();

            if (isPlayerCar && !isDead)
            {
                float num = Singleton<CarManager>.Instance.playerLevelData.GetFuelRecover();
                // Rates are per second because they are multiplied by deltaTime below; ventID 6
                // adds 10, e.g. recovery 5 becomes 15, and at deltaTime 0.02 that gives 0.3 fuel
                // per frame.
                if (Singleton<GameDataManager>.Instance.playerData.ventID == 6)
                {
                    num += 10;
                }
                this.boostNum += Time.deltaTime * num;

                if (carHealth.blood < carHealth.fullBlood)
                {
                    float recover = Singleton<CarManager>.Instance.playerLevelData.GetHpRecover();
                    // carIndex 5 adds 50 health per second to the level's recovery rate.
                    recover += carSetup.carIndex == 5 ? 50 : 0;
                    carHealth.blood += Time.deltaTime * recover;
                    // Recovery can overshoot in one frame, so health is clamped back to fullBlood.
                    if (carHealth.blood > carHealth.fullBlood)
                    {
                        carHealth.blood = carHealth.fullBlood;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取该车辆的最大加速瓶子数
    /// </summary>
    /// <returns></returns>
    public int GetMaxBoostBottles()
    {
        // One bottle per 100 fuel, using integer division: maxFuel 400 gives 401 / 100 = 4, and
        // 299 gives 300 / 100 = 3.
        return ((int)carSetup.maxFuel + 1) / 100;
    }

    protected void FixedUpdate()
    {
        // A frozen car gets none of the corrections below.
        if (this.carProps.isIcing)
        {
            return;
        }

        Vector3 velocity = this.mRigidbody.velocity;
        // Holds the speed (magnitude), which is compared against 5 and 10 below.
        float sqrVelocity = velocity.magnitude;
        // IsOnGround needs at least three wheels touching, so a car on two wheels takes the
        // airborne branch.
        if (!this.IsOnGround())
        {
            if (sqrVelocity < 5)
            {
                Vector3 trans = this.mTransform.up;
                // The car's up axis has y below 0.7, so the car is tilted well away from upright.
                if (trans.y < 0.7f)
                {
                    Vector3 angular = this.mRigidbody.angularVelocity;
                    // The righting push is only applied once the car has nearly stopped rotating
                    // (angular speed under 0.5).
                    if (angular.sqrMagnitude < 0.25f)
                    {
                        //反转翻身
                        Vector3 right = this.mTransform.right;
                        // A right axis pointing up or down means the car lies on a side, so a roll
                        // about its forward axis turns it back onto its wheels.
                        if (right.y > 0.7f)
                        {
                            //左翻
                            this.mRigidbody.AddRelativeTorque(Vector3.forward * -5, ForceMode.VelocityChange);
                        }
                        else if (this.mTransform.right.y < -0.7f)
                        {
                            //右翻
                            this.mRigidbody.AddRelativeTorque(Vector3.forward * 5, ForceMode.VelocityChange);
                        }
                        else
                        {
                            //翻车
                            this.mRigidbody.AddForce(Vector3.up * 6, ForceMode.VelocityChange);
                            // With neither side up the car is on its roof, so it gets an upward
                            // kick plus a roll.
                            this.mRigidbody.AddRelativeTorque(Vector3.forward * -4, ForceMode.VelocityChange);
                        }
                        // Returning here skips the extra downward pull for this step.
                        return;
                    }
                }
            }

            //空中
            if (mTransform.position.y > 3)
            {
                // Above height 3 the car loses an extra 10 × deltaTime of vertical speed each
                // physics step, which acts as added gravity.
                this.mRigidbody.AddForce(new Vector3(0, -10 * Time.deltaTime, 0), ForceMode.VelocityChange);
            }
        }
        else
        {
            //在地面上
            if (this.throttle > 0 && sqrVelocity < 10 && isMoveForward())
            {
                //刚启动时在地上加速
                velocity.y=0;
                // Launch push along the horizontal velocity, fading out with speed, e.g. speed 4
                // scales it by 1 − 4/10 = 0.6 and speed 10 by zero; it only applies while moving
                // forward.
                mRigidbody.AddForce(velocity*(1-sqrVelocity/10));

            }
            if (this.throttle == 0f && !this.isBoost)
            {
                //快刹停地面上
                velocity.y=0;
                // With no throttle and no boost, 8% of horizontal velocity is removed each physics
                // step, so the car stops quickly.
                mRigidbody.AddForce(-velocity*0.08f,ForceMode.VelocityChange);
            }
            // The steering assist only runs with the wheels on the ground.
            this.ChangeRig2();
        }
    }

    private bool isMoveForward()
    {
        // A positive dot product of facing and velocity means the car is moving forward rather
        // than reversing.
        return Vector3.Dot(this.mTransform.forward, this.mRigidbody.velocity)>0;
    }
    /// <summary>
    /// 更新车辆控制
    /// </summary>
    protected virtual void DoUpdate()
    {
        if (isBoost)
        {
            // Boost may clear isBoost when fuel runs out; SetBoostFX at the end of this method
            // then switches the effects back.
            this.Boost();
        }
        if (this.smoothSteering)
        {
            Vector3 carDirection = this.mTransform.forward;
            float velocity = this.mRigidbody.velocity.magnitude;
            float sa = 0;
            // sa is the steer value that matches the angle between velocity and facing; below
            // speed 1 it stays 0.
            if (velocity > 1)
            {
                Vector3 wantToGo = this.mRigidbody.velocity * (1 / velocity);
                // The y of the cross product of two unit vectors is the sine of the signed turn
                // angle, clamped so Asin always gets a valid input.
                float a = -Mathf.Asin(Mathf.Clamp(Vector3.Cross(wantToGo, carDirection).y, -1, 1));
                // Converts the angle to steer units, e.g. 0.2 rad against a 30° (0.524 rad)
                // maximum steering angle gives a magnitude of about 0.38.
                sa = a / (carWheels[0].maxSteeringAngle * Mathf.Deg2Rad);
            }
            if (this.steerInput < this.steer)
            {
                // While steer is still positive, moving down heads toward centre, so the release
                // rate is used; otherwise the steer rate is used.
                float f = this.steer > 0 ? 1 / (this.steerReleaseSpeed + this.steerReleaseSpeedOnVel * velocity) : 1 / (this.steerSpeed + this.steerSpeedOnVel * velocity);
                if (this.steer > sa) { f *= 1 + (this.steer - sa) * this.steerCorrectionFactor; }
                this.steer -= f * Time.deltaTime;
                // A step can overshoot the target, so steer is snapped to steerInput.
                if (this.steerInput > this.steer)
                {
                    this.steer = this.steerInput;
                }
            }
            else if (this.steerInput > this.steer)
            {
                float f2 = this.steer < 0 ? 1 / (this.steerReleaseSpeed + this.steerReleaseSpeedOnVel * velocity) : 1 / (this.steerSpeed + this.steerSpeedOnVel * velocity);
                if (this.steer < sa) { f2 *= 1 + (sa - this.steer) * this.steerCorrectionFactor; }
                this.steer = this.steer + f2 * Time.deltaTime;
                if (this.steerInput < this.steer)
                {
                    this.steer = this.steerInput;
                }
            }
        }
        else
        {
            this.steer = this.steerInput;
        }

        // Negative input sets brake to its size and leaves throttle unchanged; positive input sets
        // throttle and clears brake; zero clears both.
        if (this.throttleInput < 0)
        {
            this.brake = Mathf.Abs(this.throttleInput);
        }
        if (this.throttleInput > 0)
        {
            this.throttle = this.throttleInput;
            this.brake = 0; 
        }
        if (this.throttleInput == 0f)
        {
            this.throttle = 0;
            this.brake = 0;
        }
        this.FeedEngine();

        this.SetBoostFX();
    }

    /// <summary>
    /// isFireOn records which effect is showing, so effects and boost sound only change when
    /// boosting starts or stops, not every frame.
    /// </summary>
    private void SetBoostFX()
    {
        if (!this.isBoost && !this.isFireOn)
        {
            this.carSetup.SetEngineFire();
            this.isFireOn = true;
            Singleton<AudioManager>.Instance.StopBoost();
        }
        if (this.isBoost && this.isFireOn)
        {
            this.carSetup.SetupBoostFire();
            this.isFireOn = false;

            Singleton<AudioManager>.Instance.Boost();
        }
    }

    /// <summary>
    /// Steering assist in two parts: it pulls the yaw rate 20% toward a target taken from steer,
    /// then rotates the velocity by the steer angle minus the yaw the car turned since the last
    /// step.
    /// </summary>
    private void ChangeRig2()
    {
        float num = 0f;
        // Below speed 2 (squared speed 4) the yaw target is zero, so a near-stationary car is not
        // spun.
        if (this.mRigidbody.velocity.sqrMagnitude < 4f)
        {
            num = 0;
        }
        else
        {
            // steer from −1 to 1 maps to −3 to 3, e.g. steer 0.5 gives Lerp(−3, 3, 0.75) = 1.5,
            // times steerHelper.
            num = Mathf.Lerp(-3f, 3f, (this.steer + 1f) / 2f) * this.steerHelper;
        }

        Vector3 vector = this.mRigidbody.angularVelocity;
        vector.y = Mathf.Lerp(vector.y, num, 0.2f);
        this.mRigidbody.angularVelocity = vector;

        float angle = this.mTransform.eulerAngles.y - this.lastEulerAnglesY;
        float num2 = Mathf.Lerp(-6, 6, (this.steer + 1f) / 2f) * this.steerHelper;
        // e.g. steer 0.5 wants 3 degrees; if the car already turned 1 degree, the velocity is
        // rotated by 2 more.
        float angle2 = num2 - angle;
        Quaternion quaternion = Quaternion.AngleAxis(angle2, this.mTransform.up);
        Vector3 vector2 = this.mRigidbody.velocity;
        Vector3 vector22 = quaternion * vector2;
        // As a velocity change, rotated minus current velocity turns the velocity without changing
        // its speed.
        this.mRigidbody.AddForce(vector22 - vector2, ForceMode.VelocityChange);


        // Stored for the next step's difference; Reset sets it to 0.
        this.lastEulerAnglesY = this.mTransform.eulerAngles.y; 
    }
    private void ChangeRig3()
    {
        float angle = this.mTransform.eulerAngles.y - this.lastEulerAnglesY;
        float num2 = Mathf.Lerp(-3, 3, (this.steer + 1f) / 2f);
        float angle2 = num2 - angle;
        print(angle + " : " + angle2);
        Quaternion quaternion = Quaternion.AngleAxis(angle2, Vector3.up);
        this.mRigidbody.velocity = quaternion * this.mRigidbody.velocity;
        this.lastEulerAnglesY = this.mTransform.eulerAngles.y;
    }
    private void ChangeRig()
    {
        float steera = Mathf.Abs(this.steer);
        if (steera < 0.2f)
        {
            return;
        }

        //大于此范围的角度修正，让车更容易操作，更像碰碰车



        float deltaAngle = Mathf.Abs(lastEulerAnglesY - this.mTransform.eulerAngles.y);
        if (deltaAngle < 5f)
        {
            //得到转换系数，让小转弯更容易拉动
            float f = Mathf.Lerp(1f, 0.8f, deltaAngle / 5f);
            //使速度矢量根据变化的角度变化
            float num =
                (this.mTransform.eulerAngles.y - lastEulerAnglesY) * this.steerHelper * f;

            //得到的3轴偏移旋转标量
            Quaternion quaternion = Quaternion.AngleAxis(num, Vector3.up);

            this.mRigidbody.velocity = quaternion * this.mRigidbody.velocity;
        }
        this.lastEulerAnglesY = this.mTransform.eulerAngles.y;
    }
    private void FeedEngine()
    {
        this.carEngine.throttle = this.throttle;
        this.carEngine.brake = this.brake;
        this.carEngine.steer = this.steer;
        this.carEngine.handbrake = this.handbrake;
    }
    /// <summary>
    /// 游戏状态转变
    /// </summary>
    /// <param name="state"></param>
    public void OnGameStateChange(GameState state)
    {
        // Only Playing and Stop are handled; other states leave the car as it is.
        switch (state)
        {
            case GameState.Playing:
                this.StartCar();
                break;
            case GameState.Stop:
                Singleton<AudioManager>.Instance.StopBoost();
                this.StopCar();
                break;
        }
    }

    /// <summary>
    /// 启动该车辆
    /// </summary>
    public void StartCar()
    {
        // StartCar sets gear index 2 and StopCar sets 1.
        this.carEngine.CurrentGear = 2;
        for (int i = 0; i < this.carWheels.Length; i++)
        {
            RGKCar_Wheel wheel = carWheels[i];
            wheel.isEnableWheel = true;
        }
        this.isEnableCar = true;
        this.isBoost = false;
    }

    /// <summary>
    /// 关闭车辆
    /// </summary>
    public void StopCar()
    {
        // Effects and sound are switched off here, because SetBoostFX otherwise runs only from
        // DoUpdate, which stops once the car is disabled.
        if (isBoost)
        {
            this.isBoost = false;
            this.SetBoostFX();
        }
        this.carEngine.CurrentGear = 1;
        this.carEngine.Reset();
        for (int i = 0; i < this.carWheels.Length; i++)
        {
            RGKCar_Wheel wheel = carWheels[i];
            wheel.Reset();
            wheel.isEnableWheel = false;
        }
        this.isEnableCar = false;
        // Inputs are cleared so a later StartCar does not carry on the old input.
        this.throttle = this.steer = 0;
        this.steerInput = this.throttleInput = 0;
        this.carEngine.throttle = 0;
        this.carEngine.steer = 0;

        this.mRigidbody.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// 车辆死亡
    /// </summary>
    public void Die()
    {
        // Marks the car dead and records the frame; incrementing carData.die also resets the kill
        // streak in CarData.
        this.carSetup.SetWheelsVisible(false);
        this.carHealth.SetBloodVisible(false);

        this.isBoost = false;
        this.isDead = true;
        this.dieFrame = Time.frameCount;

        carData.die++;

        this.mTransform.GetComponentInChildren<ChangeCarDieTexture>().CarDie();

    }
    /// <summary>
    /// 隐藏车辆
    /// </summary>
    public void HideCar()
    {
        Singleton<UIManager>.Instance.info.carUIFlag.SetVisible(this.mTransform, false);
        // SetActiveRecursively is the legacy Unity call that toggles this object and all its
        // children.
        this.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// 显示车辆
    /// </summary>
    public void ShowCar()
    {
        Singleton<UIManager>.Instance.info.carUIFlag.SetVisible(this.mTransform, true);
        this.gameObject.SetActiveRecursively(true);
    }
    /// <summary>
    /// 在某个地方复活该车辆
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="eulerAngle"></param>
    public void Respawn(Vector3 pos, Vector3 eulerAngle)
    {
        // Only a dead car can respawn; otherwise the call does nothing.
        if (!isDead)
        {
            return;
        }
        Singleton<AudioManager>.Instance.StopBoost();

        isDead = false;
        isBoost = false;
        throttle = 0;
        steer = 0;

        // Reset moves the car and restores engine, wheels and full health before visuals are
        // switched back on.
        Reset(pos, eulerAngle);

        this.carSetup.SetWheelsVisible(true);
        this.mTransform.GetComponentInChildren<ChangeCarDieTexture>().CarRespawn();
        this.carSetup.SetEngineFire();
        this.carSetup.SetCenterOfMass();
        // Matches the engine fire set just above, so SetBoostFX sees the correct state on the next
        // boost.
        this.isFireOn = true;
        this.carHealth.SetBloodVisible(true);

        if (this.isPlayerCar)
        {
            Singleton<EventManager>.Instance.SendEvent(GameEvent.Match_PlayerCarRespawn);
        }
    }

    /// <summary>
    /// 车辆爆炸
    /// </summary>
    /// <param name="position"></param>
    public void Explosion(Vector3 position)
    {
        //防止效果飞出地面
        if (position.y < this.mTransform.position.y + 2)
        {
            // Raises the blast point to at least 2 above the car, so the push lifts the car rather
            // than pressing it down.
            position.y = this.mTransform.position.y + 2;
        }

        this.mRigidbody.velocity = Vector3.zero;

        //防止被炸出地面
        if (IsOnGround())
        {
            // A grounded car is lifted by 1 first.
            this.mTransform.position += new Vector3(0, 1, 0);
        }

        // Strength 100, radius 200 and upward modifier 5; VelocityChange ignores mass, so every
        // car gets the same kick.
        this.mRigidbody.AddExplosionForce(100, position, 200, 5.0f, ForceMode.VelocityChange);
    }

    /// <summary>
    /// 自身爆炸（并未产生任何伤害）
    /// </summary>
    public void SelfExplosion()
    {
        this.mRigidbody.AddExplosionForce(this.mRigidbody.mass * 500, this.mTransform.position, 200);
        if (this.isPlayerCar)
        {
            Singleton<AudioManager>.Instance.CarExplosion();
        }
    }

    /// <summary>
    /// 加速
    /// </summary>
    public void Boost()
    {
        // Boost needs more than 0.5 fuel; below that, boosting switches itself off.
        if (this.boostNum <= 0.5)
        {
            this.isBoost = false;
            return;
        }
        if (TutorialManager.isInTut)
        {
            Singleton<TutorialManager>.Instance.StartSpeedUp();
        }

        throttle = 1;
        // Drains 25 fuel per second.
        AddBoost(-Time.deltaTime * 25);

        Vector3 force2 = this.mTransform.forward * 50;
        // Forward acceleration of 50 is only added while speed is under the engine's limit.
        if (this.carEngine.SpeedAsKM < carSetup.EngineData.LimitNoSpeedTo)
        {
            this.mRigidbody.AddForce(force2, ForceMode.Acceleration);
        }
    }
    /// <summary>
    /// 给油门
    /// </summary>
    /// <param name="add"></param>
    public void AddBoost(float add)
    {
        // For the player with boostID 0, fuel gains are doubled; drains are not.
        if (add > 0 && this.isPlayerCar && Singleton<GameDataManager>.Instance.playerData.boostID == 0)
        {
            add *= 2f;
        }
        this.boostNum += add;
        // Clamped to 0..400 after the setter's maxFuel cap, e.g. fuel 390 and a doubled gain of 40
        // give 430, which the setter caps to maxFuel.
        this.boostNum = Mathf.Clamp(this.boostNum, 0, 400);
    }
    /// <summary>
    /// 判断是否在地上
    /// </summary>
    /// <returns></returns>
    public bool IsOnGround()
    {
        int length = carWheels.Length;
        int num = 0;
        for (int i = 0; i < length; i++)
        {
            if (carWheels[i].onGround)
            {
                num++;
            }
        }
        // Three or more wheels touching counts as grounded.
        if (num >= 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Puts the car at pos with its velocity and rotation speed zeroed and its boost, throttle and
    /// steer cleared; engine, wheels and health are reset as well.
    /// </summary>
    public virtual void Reset(Vector3 pos, Vector3 eulerAngle)
    {
        //强行重置所有属性
        this.isBoost = false;
        this.throttle = this.steer = 0;
        this.lastEulerAnglesY = 0;

        this.mTransform.position = pos;
        this.mTransform.eulerAngles = eulerAngle;

        this.mRigidbody.velocity = Vector3.zero;
        this.mRigidbody.angularVelocity = Vector3.zero;

        carEngine.Reset();
        for (int i = 0; i < carWheels.Length; i++)
        {
            carWheels[i].Reset();
        }
        carHealth.Reset();
    }
    /// <summary>
    /// 用球进球成功后会调用出的方法
    /// </summary>
    /// <param name="ball"></param>
    public virtual void OnGoaled(Transform ball)
    {
        //继续追球
        if (GameManager.instance.gameType == GameType.ShotBallsMatch)
        {
            bool needChange = false;
            // The camera only moves on when this is the player's car and it was following the ball
            // that just scored.
            if (this.isPlayerCar && Singleton<CameraManager>.Instance.lookTarget == ball)
            {
                needChange = true;
            }

            if (needChange)
            {
                // With no ball left to chase, the target flag is hidden instead.
                Transform ball2 = Singleton<PitchManager>.Instance.FindNearestBall(mTransform, teamColor);
                if (ball2)
                {
                    Singleton<CameraManager>.Instance.ChangeLookTarget(ball2);
                }
                else
                {
                    Singleton<UIManager>.Instance.info.carUIFlag.HideTargetFlag();
                }
            }
        }
    }

    public void ChangeRotation(Quaternion q, float time)
    {
        StartCoroutine(CarRotation(q, time));
    }

    IEnumerator CarRotation(Quaternion q, float time)
    {
        float t = 0;
        Quaternion start = this.mTransform.rotation;
        Quaternion end = q;

        // t / time goes from 0 to 1; with time 0 the loop is skipped and the rotation is set to
        // end at once.
        while (t < time)
        {
            t += Time.deltaTime;
            this.mTransform.rotation = Quaternion.Lerp(start, end, t / time);
            yield return null;
        }
        // Sets the exact end rotation, since the last step can stop short of or pass t = time.
        this.mTransform.rotation = end;
    }

    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="enemy"></param>
    public void OnHit(CarBase enemy)
    {
        //防止被撞死后继续碰撞伤害的异常情况以及护盾
        if (this.isDead || this.carProps.isShield)
        {
            // A dead or shielded car takes no collision damage.
            return;
        }
        this.carHealth.OnHit(enemy);
    }

    /// <summary>
    /// 使用冰封道具
    /// </summary>
    public void OnIce()
    {
        this.mRigidbody.velocity = Vector3.zero;
        this.mRigidbody.angularVelocity = Vector3.zero;
        carEngine.throttle = this.throttle = 0;
        carEngine.steer = this.steer = 0;
        // A disabled component gets neither Update nor FixedUpdate, so the car stays inert until
        // StopIcing turns it back on.
        this.enabled = false;
        this.carSetup.StopWheel();
    }

    /// <summary>
    /// 冰封之后，恢复
    /// </summary>
    public void StopIcing()
    {
        this.enabled = true;
    }

    /// <summary>
    /// 赛车被magic wave技能击中
    /// </summary>
    public void OnWave(Vector3 pos)
    {
        // Scaling by mass gives cars of any mass a similar push; radius 30, upward modifier 1.
        this.mRigidbody.AddExplosionForce(this.mRigidbody.mass * 5000, pos, 30, 1);
    }

    /// <summary>
    /// 赛车导弹
    /// </summary>
    public void EffectByMissile(Vector3 pos)
    {
        // Same mass scaling with a smaller radius of 15 and no upward modifier.
        this.mRigidbody.AddExplosionForce(this.mRigidbody.mass * 1000, pos, 15);
    }

}
