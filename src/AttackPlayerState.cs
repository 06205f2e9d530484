/*
 * Drives an AI car's attacking behaviour as a state in the FSM. Each Update asks the controller
 * whether a decision is due. Only then does Decision choose an action, from whether the car sits
 * between its door and the ball, where the ball is heading and the aggressive flag. Action then
 * runs the stored action every frame until the next decision replaces it.
 */
using UnityEngine;

  public class AttackPlayerState : FSMState
{
    private AICarController player;

    private AttackPlayerAction action = AttackPlayerAction.Wait;

    public AttackPlayerState(AICarController pc)
    {
        stateID = StateID.AttackPlayer;
        player = pc;
    }

    private void Decision()
    {
        if (player.isDead)
        {
            action = AttackPlayerAction.Wait;
            return;
        }
        // Default wait before the next decision; the Defense branch below overrides it with a
        // longer, distance-based wait.
        player.decisionTime = 0.35f;


        if (player.IsCarBetweenDoorBall())
        {
            if (player.IsBallMoveToDoor())
            {
                action = AttackPlayerAction.BackKickBall;
            }
            else if (!player.aggressive && ( Mathf.Abs(player.ballPos2D.y) < 85f))
            {
                // The wait grows with the vertical gap between car and ball: car y 10 and ball y
                // 50 give 1.5 + (40+20)/40 = 3.0 seconds.
                player.decisionTime = 1.5f + (Mathf.Abs(player.carPos2D.y - player.ballPos2D.y) +20f)/40f;
                action = AttackPlayerAction.Defense;
            }
            else
            {
                action = AttackPlayerAction.SideKickBall;
            }
            return;
        }

        if (player.aggressive)
        {
            action = AttackPlayerAction.TryGoal;
            return;
        }

        // A ball at least 40 units off centre on x and moving toward the door leads to Prepare;
        // otherwise the car goes for goal.
        if (Mathf.Abs(player.ballPos2D.x) >= 40f && player.IsBallMoveToDoor())
        {
            action = AttackPlayerAction.Prepare;
            return;
        }
        else
        {
            action = AttackPlayerAction.TryGoal;
            return;
        }
    }

    private void Action()
    {
        // Target speed is reset to the engine's limit every frame, before whichever manoeuvre
        // runs; Wait has no case, so it only sets speed.
        player.targetSpeed = player.carSetup.EngineData.LimitSpeedTo;

        switch (action)
        {
            case AttackPlayerAction.BackKickBall:
                player.BackKickBall();
                break;
	    case AttackPlayerAction.SideKickBall:
                player.AttackHitFromSide();
                break;
            case AttackPlayerAction.Defense:
                player.Defense();
                break;
            case AttackPlayerAction.TryGoal:
                player.TryGoal();
                break;
            case AttackPlayerAction.MoveToBall:
                player.MoveToBall();
                break;
            case AttackPlayerAction.Prepare:
                player.PrepareToAttack();
                break;
        }
    }

    public override void Update()
    {
        // Between decisions the previous action keeps being replayed, so a chosen manoeuvre
        // persists for decisionTime.
        if (player.IsTimeToDecision())
            Decision();
        Action();
    }
}
