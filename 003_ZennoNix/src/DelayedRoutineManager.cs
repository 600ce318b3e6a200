/*
 * Runs queued actions once their due time passes. RunDelayed stamps each action with the current
 * time plus a delay in milliseconds, and each Update calls and then drops every routine whose due
 * time is already behind the clock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DelayedRoutineManager : GameObjectGameSingleton<DelayedRoutineManager>
{	
	class DelayedRoutine
	{
		public Action m_action;
		public DateTime m_startTime;
		
		public DelayedRoutine(Action action, DateTime startTime)
		{
			m_action = action;
			m_startTime = startTime;
		}
	}
	
	private List<DelayedRoutine> m_routines;
	
	protected override void InitSingletonInstance()
	{
		m_routines = new List<DelayedRoutine>();
	}
	
	void Update()
	{
		if(m_routines.Count > 0) 
		{
			DateTime now = DateTime.Now;
			
			List<DelayedRoutine> finishedRoutines = m_routines.FindAll(
				delegate(DelayedRoutine routine)
				{
					// The comparison is strictly earlier than now, so a routine due at this exact
					// instant waits for a later frame.
					return routine.m_startTime < now;
				}
			);
			finishedRoutines.ForEach(delegate(DelayedRoutine routine) { routine.m_action(); });
			
			finishedRoutines.ForEach(delegate(DelayedRoutine routine) { m_routines.Remove(routine); });						
		}
	}
	
	public void RunDelayed(Action action, long delay)
	{
		m_routines.Add(new DelayedRoutine(action, DateTime.Now.AddMilliseconds(delay)));
	}
}
