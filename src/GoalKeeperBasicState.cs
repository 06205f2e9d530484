/*
 * Goalkeeper AI state that defends its own door. When a decision is due, it measures the ball's
 * distance to the door and sets the next decision delay from it. It then picks an action by
 * priority, and Action replays that action every frame. The cached distance and the nearest enemy
 * found during the decision are shared with the helpers and with Action.
 */
using UnityEngine;

  public class GoalKeeperBasicState : FSMState
{
    private AICarController player;

    float ballDoorDist;

    GoalKeeperAction action = GoalKeeperAction.Wait;

    Transform targetEnemy;

    /// <summary>
    /// Ball-to-door distance from GetBallDoorMDist, refreshed at each decision and read by the
    /// helper predicates.
    /// </summary>
    float mDist;

    public GoalKeeperBasicState(AICarController pc)
    {
        stateID = StateID.GoalKeeperBasic;
        player = pc;
    }

    //  Ball is moving to Goal(+-9) 
    bool IsBallMovingToDoor()
    {
        // Builds two points on the own door line at x = ±9, so a ball aimed at either post counts
        // as on target.
        Vector2 goalRightPos = player.myDoorPos;
        Vector2 goalLeftPos = player.myDoorPos;
        goalRightPos.x = 9;
        goalLeftPos.x = -9;

        Vector2 toBall1 = goalRightPos - player.ballPos2D;
        Vector2 toBall2 = goalLeftPos - player.ballPos2D;

        Vector2 n1 = toBall1.normalized;
        Vector2 n2 = toBall2.normalized;

        // A dot product above 0.8 means the ball's direction is within about 37 degrees of the
        // line to that post.
        bool dir = (Vector2.Dot(n1, player.ballDir2D) > 0.8f) || (Vector2.Dot(n2, player.ballDir2D) > 0.8f);

        // Heading alone isn't enough: the ball must also move faster than 5 and be within 100 of
        // the door.
        return dir && (player.ballSpeed > 5) && (mDist < 100);
    }

    bool IsBallNearDoor()
    {
        return (mDist < 40);
    }

    bool ShouldHitTheEnemy()
    {
        // Stored for Action: HitEnemy drives toward this car's position.
        targetEnemy = Singleton<CarManager>.Instance.GetNearestEnemyCar(player);
        if (targetEnemy && (mDist < 20))
        {
            return true;
        }
        return false;
    }

    private void Decision()
    {
        if (player.isDead)
        {
            action = GoalKeeperAction.Wait;
            return;
        }

        mDist = player.GetBallDoorMDist();

        //  if ball is far from the door, decision time is longer and AI becomes less smart
        if (mDist > 150)
        {
            player.decisionTime = 1.0f;
        }
        else if (mDist > 100)
        {
            player.decisionTime = 0.5f;
        }
        else
        {
            player.decisionTime = 0.35f;
        }
        //  when ball is aligned with AI and is near door pass the ball. 
        bool isBallOnSide = Mathf.Abs(player.ballPos2D.y - player.myDoorPos.y) + 2 < Mathf.Abs(player.carPos2D.y - player.myDoorPos.y);
        bool isBallAlignedWithMe = (player.ballPos2D.x < 20) && (player.ballPos2D.x > -20);
        
        // Checks run in priority order: a side kick on a nearby aligned ball first, then shots
        // heading in, then balls near the door, then enemies; otherwise the keeper moves to the
        // door or readies.
        if (isBallAlignedWithMe && isBallOnSide)
        {
            action = GoalKeeperAction.SideKickBall;
        }
        else if (IsBallMovingToDoor())
        {
            action = GoalKeeperAction.CurveKickBall;
        }
        else if (IsBallNearDoor())
        {
            action = GoalKeeperAction.KickBall;
        }
        else if (ShouldHitTheEnemy())
        {
            action = GoalKeeperAction.HitEnemy;
        }
        else if ((player.carPos2D - player.myDoorPos).sqrMagnitude > 324) // 18*18
        //  if AI is far from the door, AI go to the door
        {
            action = GoalKeeperAction.MoveToDoor;
            if (mDist > 150)
            {
                // A keeper walking back with the ball far away rethinks only every 2 seconds.
                player.decisionTime = 2;
            }
        }
        else
        {
            action = GoalKeeperAction.Ready;
        }


    }

    private void Action()
    {
        switch (action)
        {
            case GoalKeeperAction.CurveKickBall:
                player.CurveKickBall();

                break;
            case GoalKeeperAction.KickBall:
                player.DierectKickBall();
                break;
            case GoalKeeperAction.MoveToDoor:
                // Once the door is reached, the keeper switches to Wait and idles until the next
                // decision.
                if (player.MoveToDoor())
                {
                    action = GoalKeeperAction.Wait;
                }
                break;

            case GoalKeeperAction.SideKickBall:
                player.SideKickBall();
                break;
            case GoalKeeperAction.HitEnemy:
                // Rechecked because the action keeps running until the next decision and the
                // target may be gone by then.
                if (targetEnemy)
                {
                    player.MoveToPos(targetEnemy.position);
                }
                break;
            case GoalKeeperAction.Ready:

                player.Ready();
                break;
            case GoalKeeperAction.Wait:
                // do nothing
                break;
        }
    }

    public override void Update()
    {
        // Between decisions the last chosen action repeats each frame.
        if (player.IsTimeToDecision())
            Decision();
        Action();
    }
}
