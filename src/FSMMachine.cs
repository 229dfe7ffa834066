/*
 * Holds registered states and runs one at a time. SetDefaultState enters a state and makes it
 * current if none is, and UpdateMachine ticks the current state. SetGoalState looks up a state
 * added with AddState by mType, exits the current one and enters the match.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSMMachine {
	private FSM m_currentState;
	private FSM m_defaultState;
	private FSM m_goalState;
	
	private List<FSM> m_states = new List<FSM>();
		
	public FSMMachine () {
		m_currentState = null;
		m_defaultState = null;
		m_goalState = null;
	}
	
	~FSMMachine()
	{
		m_states.Clear();
	}
	
	public virtual void UpdateMachine(float time)
	{
		if(m_states.Count == 0)
			return;
		
		// The default state fills in when nothing is current; with no default, the tick is
		// skipped.
		if(m_currentState == null)
			m_currentState = m_defaultState;	
		if(m_defaultState == null)
			return;		
		m_currentState.Update(time);
	}

	public virtual void AddState(FSM state)
	{		
		m_states.Add(state);
	}
	
	public virtual FSM GetCurrentState()
	{
		return m_currentState;
	}

	public virtual void SetDefaultState(FSM state)
	{
		m_defaultState = state;
		m_defaultState.Enter();
		if(m_currentState == null )
			m_currentState = m_defaultState;
	}

	public virtual void SetGoalState(FSM_STATES state)
	{
		if(TransitionState(state) == true)
		{
			m_currentState.Exit();
			m_currentState = m_goalState;
			m_currentState.Enter();
		}
		else
		{
			Debug.LogError("FSMMachine没有找到状态："+state);
		}
	}

	public virtual bool TransitionState(FSM_STATES state)
	{
		foreach(FSM fsm in m_states)
		{
			if(fsm.mType == state)
			{
				m_goalState = fsm;
				return true;
			}
		}
		return false;
	}
	
	public virtual void Reset()
	{
		m_currentState.Exit();
		m_currentState.Enter();
	}
}
