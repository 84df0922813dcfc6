/*
 * A state machine of named states: states are added by name, one is entered with SwitchStateTo,
 * and each Update follows the first link of the current state whose condition holds. A switch runs
 * the old state's OnExit before the new state's OnEnter, so switching to the current state runs
 * both again.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateMachine
{
	public delegate void OnEvent();

	public class State
	{
		public string name;
		public OnEvent OnEnter;
		public OnEvent OnExit;
		public List<KeyValuePair<string, System.Func<bool>>> links = new List<KeyValuePair<string, System.Func<bool>>>();

		public State(string name)
		{
			this.name = name;
		}

		public void AddLink(string targetStateName, System.Func<bool> condition)
		{
			links.Add(new KeyValuePair<string, System.Func<bool>>(targetStateName, condition));
		}
	}

	public bool isLoggingEnabled;
	public string logName = string.Empty;
	Dictionary<string, State> states = new Dictionary<string, State>();
	State curr;

	public void AddState(State state)
	{
		// A later state with the same name replaces the earlier one.
		states[state.name] = state;
	}

	public void SwitchStateTo(string stateName)
	{
		// An unknown name throws KeyNotFoundException.
		SwitchStateTo(states[stateName]);
	}

	public void SwitchStateTo(State state)
	{
		if (isLoggingEnabled)
			Debug.Log(logName + ": " + (curr != null ? curr.name : "none") + " -> " + state.name);
		if (curr != null && curr.OnExit != null)
			curr.OnExit();
		curr = state;
		if (curr.OnEnter != null)
			curr.OnEnter();
	}

	public void Update()
	{
		if (curr == null)
			return;
		// Links are tried in the order added, and one Update makes at most one switch.
		foreach (var link in curr.links)
		{
			if (link.Value())
			{
				SwitchStateTo(link.Key);
				return;
			}
		}
	}
}
