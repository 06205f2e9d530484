/*
 * Builds the pitch and its balls for the chosen game type and keeps the ball transforms that other
 * code queries. Awake hooks the restart, start, half-time and second-half events. Init then loads
 * a pitch prefab and spawns either one ball or, in the shot-balls mode, a row of Ball_Num balls,
 * and only in that mode also listens for goals. Each goal lowers the live-ball count until the
 * match ends, and FindNearestBall hands cars unclaimed balls by marking every ball per team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PitchManager : Singleton<PitchManager>
{
    /// <summary>
    /// Per-ball record for the shot-balls mode: whether a car of each team has been sent after this
    /// ball, and which car.
    /// </summary>
    [System.Serializable]
    public class BallTargetState
    {
        public Transform ballTransform;
        public bool isRedTarget;
        public bool isBlueTarget;

        public Transform redTeamCar;
        public Transform blueTeamCar;

        public void SetTarget(TeamColor color, Transform t)
        {
            // Any color other than Red counts as Blue; nothing in this class clears these flags.
            if(color == TeamColor.Red)
            {
                isRedTarget = true;
                redTeamCar = t;
            }
            else
            {
                isBlueTarget = true;
                blueTeamCar = t;
            }
        }
    }

    internal Transform ballTrans;
    internal PitchInfo pitchInfo;

    internal BallTargetState[] ballStates;

    /// <summary>
    /// Init sizes ballStates from this value and later loops read it again, so it must not change
    /// after Init.
    /// </summary>
    public static int Ball_Num = 9;

    /// <summary>
    /// Balls still in play in the shot-balls mode; Init sets it to Ball_Num and each goal lowers it
    /// by one.
    /// </summary>
    int activeBallsNum;

    void Awake()
    {
        // Picks up a PitchInfo already in the scene; Init replaces it with the one on the pitch it
        // loads.
        pitchInfo = FindObjectOfType(typeof(PitchInfo)) as PitchInfo;
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Restart, GameRestart);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_StartSecondHalf, StartSecondHalf);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Start, StartGame);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_HalfTime, HalfTime);
    }

    public void GameRestart()
    {
        if(ballTrans)
        {
            ballTrans.GetComponent<Ball>().GameRestart();
        }
    }

    public void HalfTime()
    {
        if (GlobalData.gameType == GameType.ShotBallsMatch)
        {
            ResetShootModeBall();
        }
    }

    public void StartSecondHalf()
    {
        // Only a normal match resets its ball here; the shot-balls balls were already put back by
        // HalfTime.
        if (GlobalData.gameType == GameType.NormalMatch)
        {
            GameRestart();
        }
        else if (GlobalData.gameType == GameType.ShotBallsMatch)
        {
        }
    }

    public void StartGame()
    {
        if (ballTrans)
        {
            ballTrans.GetComponent<Ball>().StartGame();
        }
    }

    /// <summary>
    /// Must be started as a coroutine: the red door turns solid after 0.9 s, the blue one 1.2 s
    /// later, at 2.1 s.
    /// </summary>
    public IEnumerator ShowDoorClose()
    {
        yield return Yielder.GetWaitForSeconds(0.9f);
        pitchInfo.ChangeDoorToSolid(TeamColor.Red);

        yield return Yielder.GetWaitForSeconds(1.2f);
        pitchInfo.ChangeDoorToSolid(TeamColor.Blue);
    }

    public void Init(GameType type)
    {
        Object pitchObj;
        // Indexes 1 and 3 load Pitch01; every other index, including 0, loads Pitch02.
        if(GlobalData.PitchIdx == 1 || GlobalData.PitchIdx == 3)
        {
            pitchObj = Object.Instantiate(Resources.Load("Pitch01"));
        }
        else
        {
            pitchObj = Object.Instantiate(Resources.Load("Pitch02"));
        }

        pitchInfo = ((GameObject)pitchObj).GetComponent<PitchInfo>();

        if (type == GameType.ShotBallsMatch)
        {
            Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Goal, ShotBalls_Goal);
        }

        switch (type)
        {
            case GameType.NormalMatch:
            case GameType.EditMap:
                GameObject ball = Instantiate(Resources.Load("Ball")) as GameObject;
                ballTrans = ball.transform;
                break;
            case GameType.ShotBallsMatch:
                ballStates = new BallTargetState[Ball_Num];
                activeBallsNum = Ball_Num;
                for(int i = 0 ; i < Ball_Num; i++)
                {
                    GameObject ballObj = Instantiate(Resources.Load("Ball")) as GameObject;
                    ballStates[i] = new BallTargetState();
                    ballStates[i].ballTransform = ballObj.transform;
                    // Balls sit 10 units apart at height 3: index 0 at x = -40, index 4 at x = 0,
                    // index 8 at x = 40.
                    ballStates[i].ballTransform.position = new Vector3( -40 + i * 10, 3.0f, 0f);
                }
                // The middle ball doubles as ballTrans, so single-ball code still has one; this
                // needs Ball_Num of at least 5.
                Singleton<PitchManager>.Instance.ballTrans = ballStates[4].ballTransform;
                break;
        }

        // Deathmatch keeps the light and also gets no ball from the switch above.
        if(type != GameType.Deathmatch)
        {
            pitchInfo.HideLight();
        }
    }

    public void SetTutPos()
    {
        GameObject diBiao = Instantiate(Resources.Load("DiBiao")) as GameObject;
        diBiao.transform.position = Vector3.zero;

        // The ball is hidden and parked at z = 5 until SetBallPos brings it back.
        ballTrans.gameObject.SetActiveRecursively(false);
        ballTrans.position = new Vector3(0f, 3f, 5f);
    }

    public void SetBallPos()
    {
        ballTrans.gameObject.SetActiveRecursively(true);
        ballTrans.position = new Vector3(0f, 3f, 80f);
        // Clearing both velocities keeps any earlier motion from carrying into the new spot.
        ballTrans.rigidbody.velocity = Vector3.zero;
        ballTrans.rigidbody.angularVelocity = Vector3.zero;
    }

    public void ResetShootModeBall()
    {
        for(int i = 0 ; i < Ball_Num; i++)
        {
            // Inactive balls are left where they are; only active ones go back to their start
            // slots.
            if (ballStates[i].ballTransform.gameObject.active)
            {
                ballStates[i].ballTransform.position = new Vector3(-40 + i * 10, 3f, 0f);
                Rigidbody rigid = ballStates[i].ballTransform.rigidbody;
                rigid.velocity = Vector3.zero;
                rigid.angularVelocity = Vector3.zero;
            }
        }
    }

    public float GetLightDist()
    {
        // The distance scales linearly with the light's x scale: a scale of 2 gives 187.
        return pitchInfo.lightTrans.localScale.x * 93.5f;
    }

    public BetterList<Transform> GetActiveBall()
    {
        BetterList<Transform> ballList = new BetterList<Transform>();

        // Reads the type from GameManager, not GlobalData; any other type returns an empty list.
        GameType type = GameManager.instance.gameType;

        if (type == GameType.ShotBallsMatch)
        {
            for(int i = 0 ; i < ballStates.Length; i++)
            {
                if (ballStates[i].ballTransform.gameObject.active)
                {
                    ballList.Add(ballStates[i].ballTransform);
                }
            }
        }
        else if (type == GameType.NormalMatch || type == GameType.EditMap)
        {
            ballList.Add(ballTrans);
        }

        return ballList;
    }

    public void ShotBalls_Goal()
    {
        Transform ball = Singleton<EventManager>.Instance.eventData.goalData.ball;
        Singleton<CarManager>.Instance.ShootBall_OnGoaled(ball);

        activeBallsNum--;
        // With 9 balls, the ninth goal brings the count to zero and ends the match.
        if(activeBallsNum == 0)
        {
            GameManager.instance.GameOver();
        }
    }

    /// <summary>
    /// Squared distances are compared, so no square root is taken, and balls a same-color car has
    /// claimed are skipped. A start value of 1000000 means a ball 1000 units or more away is never
    /// picked. If every active ball is claimed, the last active one in index order is returned
    /// without being claimed; with none active, null comes back.
    /// </summary>
    public Transform FindNearestBall(Transform carTrans, TeamColor color)
    {
        float min = 1000000f;
        int minIndex = -1;
        Vector3 carPos = carTrans.position;
        Transform firstTran = null;

        for (int i = 0; i < Ball_Num; i++)
        {
            if(ballStates[i].ballTransform.gameObject.active)
            {
                firstTran = ballStates[i].ballTransform;
                if (color == TeamColor.Red && ballStates[i].isRedTarget)
                    continue;
                if (color == TeamColor.Blue && ballStates[i].isBlueTarget)
                    continue;

                float distSqr = (carPos - ballStates[i].ballTransform.position).sqrMagnitude;
                if (distSqr < min)
                {
                    minIndex = i;
                    min = distSqr;
                }
            }

        }

        if (minIndex == -1)
        {
            return firstTran;
        }

        // Claims the ball for this car so the next same-color car searching is sent elsewhere.
        ballStates[minIndex].SetTarget(color, carTrans);

        return ballStates[minIndex].ballTransform;
    }
}
