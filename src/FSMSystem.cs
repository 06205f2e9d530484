using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds states keyed by their ID; the first state added becomes the current one without
/// DoBeforeEntering being called.
/// </summary>
public class FSMSystem
{
    private List<FSMState> states;
    private StateID currentStateID;
    private FSMState currentState;

    public FSMSystem()
    {
        states = new List<FSMState>();
    }

    public StateID CurrentStateID
    {
        get { return currentStateID; }
    }

    public FSMState CurrentState
    {
        get { return currentState; }
    }

    public void AddState(FSMState s)
    {
        // Check for Null reference before adding
        if (s == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }

        // First State inserted is also the Initial state,
        //   the state the machine is in when the simulation begins
        if (states.Count == 0)
        {
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        // Add the state to the List if it's not inside it
        foreach (var state in states)
        {
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID +
                               " because state has already been added");
                return;
            }
        }

        // IDs stay unique, so lookups by ID match at most one state.
        states.Add(s);
    }

    /// <summary>
    /// Unlike PerformTransition, this does not call DoBeforeLeaving on the state being replaced.
    /// </summary>
    public void SetCurrentState(StateID stateID)
    {
        bool found = false;
        foreach (FSMState state in states)
        {
            if (state.ID == stateID)
            {
                currentState = state;
                currentStateID = stateID;
                currentState.DoBeforeEntering();
                found = true;
                break;
            }
        }
        if (!found)
        {
            Debug.LogError("Not found StateID: " + stateID);
        }
    }


    public void DeleteState(StateID id)
    {
        // Check for NullState before deleting
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        // Search the List and delete the state if it's inside it
        foreach (var state in states)
        {
            if (state.ID == id)
            {
                // Removing inside foreach is allowed here only because the method returns at once.
                states.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: Impossible to delete state " + id +
                       ". It was not on the list of states");
        
    }

    public void PerformTransition(StateID nextStateID)
    {
        if (nextStateID == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state ");
            return;
        }

        // The ID is set before the search, so an unknown ID changes CurrentStateID while
        // CurrentState keeps the old state.
        currentStateID = nextStateID;
        foreach (var state in states)
        {
            if (state.ID == currentStateID)
            {
                // Do the post processing of the state before setting the new one
                currentState.DoBeforeLeaving();

                currentState = state;

                // Reset the state to its desired condition before it can reason or act
                currentState.DoBeforeEntering();
                break;
            }
        }
    }

    public void Update()
    {
        //Update the current State
        if (currentState == null || currentStateID == StateID.NullStateID)
            return;
        currentState.Update();
    }

    
}
