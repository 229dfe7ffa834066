/*
 * Base state with no-op Enter, Exit, Reset and Update hooks; FSMMachine finds states by mType.
 */
using UnityEngine;

public class FSM {
	public FSM_STATES mType;
	
	public FSM()
	{
		
	}
	
	public FSM(FSM_STATES type)
	{
		mType = type;
	}

	public virtual void Enter()
	{}

	public virtual void Exit()
	{}	

	public virtual void Reset()
	{}

	public virtual void Update(float time)
	{}

	protected virtual void init()
	{}
}
