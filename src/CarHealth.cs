/*
 * Keeps one car's health and reports damage to the game. Start reads full health from the car
 * setup; OnHit turns relative speed and attacker mass into damage. OnDamage subtracts damage,
 * credits it to the attacker and calls SetDie at zero. SetDie updates kill stats, shows the streak
 * announcement for the player and fills the shared die data before raising Match_CarDie. SetBlood
 * pushes the health ratio to the car's bar and the player's HUD.
 */
using UnityEngine;

/// <summary>
/// 汽车血量控制
/// </summary>
public class CarHealth : MonoBehaviour
{
    /// <summary>
    /// 血量
    /// </summary>
    public float blood = 100;
    /// <summary>
    /// 满血
    /// </summary>
    internal float fullBlood = 100;
    /// <summary>
    /// Ref脚本的UI恢复血量的血条
    /// </summary>
    internal Ref uiRef;
    private Transform mTransform;
    private CarBase controller;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Start()
    {
        this.mTransform = transform;
        this.controller = GetComponent<CarBase>();
        // Without a CarBase this component disables itself, since every other method reads
        // controller.
        if (controller == null)
        {
            this.enabled = false;
            return;
        }
        fullBlood = controller.carSetup.carBlood;
        this.blood = fullBlood;
    }

    /// <summary>
    /// 被撞击
    /// </summary>
    /// <param name="otherCar">撞击的卡车</param>
    public void OnHit(CarBase otherCar)
    {
        // Damage is relative speed times the other car's mass / 100, e.g. 20 relative and mass
        // 1000 give 200.
        float damage = (otherCar.mRigidbody.velocity - this.controller.mRigidbody.velocity).magnitude * otherCar.mRigidbody.mass / 100;
        if (this.controller.isPlayerCar || otherCar.isPlayerCar)
        {
            Singleton<AudioManager>.Instance.CarCollision();
        }
        if (this.controller.carProps.isUsingSpike)
        {
            // With spikes on, the attacker also takes the same damage, credited to this car.
            otherCar.carHealth.OnDamage(damage, this.controller);
        }
        this.OnDamage(damage, otherCar);
    }

    public void OnLight()
    {
        // Takes 5% of full health per second when called once per frame.
        float damage = fullBlood * 0.05f * Time.deltaTime;
        OnDamage(damage, null);
    }

    /// <summary>
    /// 伤害
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="rival"></param>
    public void OnDamage(float damage, CarBase rival)
    {
        //已经死亡，则返回
        if (this.controller.isDead)
        {
            return;
        }

        if (rival && rival.getPower)
        {
            damage *= 2;
        }

        this.blood -= damage;

        if (rival)
        {
            // Credited as an integer before the death check, so a finishing blow also counts.
            rival.carData.damage += (int)damage;
        }

        //赛车死亡
        if (this.blood <= 0)
        {
            this.blood = 0;
            SetDie(rival);
        }
        //赛车未死亡，触发UI效果
        else
        {
            //有攻击者，被攻击的是玩家赛车，并且该赛车的血量多于百分之二十
            if (rival && this.controller.isPlayerCar && this.blood / this.fullBlood > 0.2f)
            {
                // Damage is passed in tenths of full health, e.g. 25 out of 100 shows 2.
                GameManager.instance.gameWin.gameView.broken.ShowInstantDamage((int)(damage / fullBlood * 10));
            }
            //赛车所属玩家的可操控赛车
            if (this.controller.isPlayerCar)
            {
                Singleton<CameraManager>.Instance.ShakeCamera(CamShakeIntensity.Weak);
            }
        }
        // Clamped so the bar stays in 0..1 even when health was set to 0.
        this.SetBlood(Mathf.Clamp01(this.blood / this.fullBlood));

    }

    /// <summary>
    /// 车辆死亡
    /// </summary>
    /// <param name="rival">攻击者</param>
    public void SetDie(CarBase rival)
    {
        // A car that is already dead is not killed again, so the kill is not credited twice.
        if (this.controller.isDead)
        {
            return;
        }
        //攻击者成功击毁一台赛车
        if (rival)
        {
            // crash += 1 increments sucKill first, so the switch below reads the updated streak.
            rival.carData.crash += 1;
            //攻击者为控制玩家的赛车
            if (rival.isPlayerCar)
            {
                // The announcement follows the current kill streak, and from the sixth kill in a
                // row on it always shows GodLike.
                switch (rival.carData.sucKill)
                {
                    case 1:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.Kill);//杀死一个
                        break;
                    case 2:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.DoubleKill);
                        break;
                    case 3:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.TriKill);
                        break;
                    case 4:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.PanKill);
                        break;
                    case 5:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.UltraKill);
                        break;
                    default:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.GodLike);
                        break;
                }
                //教学中玩家击毁赛车的事件处理
                if (rival.isPlayerCar && TutorialManager.isInTut)
                {
                    Singleton<TutorialManager>.Instance.FinishedProp();
                }
            }
        }

        // The shared event data is filled before SendEvent, so listeners read this death.
        CarDie_Data carDieData = Singleton<EventManager>.Instance.eventData.dieData;
        carDieData.deadCar = this.controller;
        carDieData.hitCar = rival;
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Match_CarDie);

        this.blood = 0;
        //玩家控制的赛车
        if (controller.isPlayerCar)
        {
            Singleton<CameraManager>.Instance.ShakeCamera(CamShakeIntensity.Strong);
            Singleton<EventManager>.Instance.SendEvent(GameEvent.Match_PlayerCarDie);
        }
    }

    public void OnMissile()
    {
    }



    public void Reset()
    {
        this.blood = this.fullBlood;
        this.SetBlood(1);
    }

    /// <summary>
    /// 设置血量值
    /// </summary>
    /// <param name="value">设置的血量值</param>
    void SetBlood(float value)
    {
        // Only cars that have a health bar update it.
        if (uiRef)
        {
            uiRef.SetProgress(value);
        }
        if (controller.isPlayerCar)
        {
            GameManager.instance.gameWin.gameView.myCarBlood.value = value;
        }
    }

    public void SetBloodVisible(bool vis)
    {
        if (uiRef)
        {
            Singleton<UIManager>.Instance.info.carUIFlag.SetVisible(this.mTransform, vis);
        }
        if (controller.isPlayerCar)
        {
            GameManager.instance.gameWin.gameView.myCarBlood.gameObject.SetActiveRecursively(vis);
        }
    }
}
