using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step of an Executor chain: the work gets a delegate to call when it is done.
/// </summary>
public class Execution
{
	// arg_Result false: the step failed
	public delegate void Delegate(bool arg_Result, params object[] arg_Params);

	public Action<Delegate> m_Work;
	public Delegate m_OnComplete;

	public Execution(Action<Delegate> arg_Work) : this(arg_Work, null)
	{
	}

	public Execution(Action<Delegate> arg_Work, Delegate arg_OnComplete)
	{
		m_Work = arg_Work;
		m_OnComplete = arg_OnComplete;
	}
}

/// <summary>
/// Runs its steps one after the other.
/// When a step calls its delegate, the step's oncomplete handler gets the result and decides (ExecuteNext, ExecuteCurrent, or nothing);
/// a step without a handler goes on to the next step on true and stops the chain on false.
/// </summary>
public class Executor
{
	List<Execution> m_list_Execution = new List<Execution>();
	int m_Current = -1;

	public void Add(Execution arg_Execution)
	{
		m_list_Execution.Add(arg_Execution);
	}

	// runs the step after the current one
	public void ExecuteNext()
	{
		if (m_Current + 1 >= m_list_Execution.Count)
		{
			m_Current = m_list_Execution.Count;
			DebugHelper.Log("[Executor] No more execution.");
			return;
		}
		m_Current++;
		Run(m_Current);
	}

	// runs the current step again (retry)
	public void ExecuteCurrent()
	{
		if (m_Current < 0 || m_Current >= m_list_Execution.Count)
			return;
		Run(m_Current);
	}

	// back to the start: the next ExecuteNext runs the first step
	public void Reset()
	{
		m_Current = -1;
	}

	void Run(int arg_Index)
	{
		Execution execution = m_list_Execution[arg_Index];
		execution.m_Work(delegate(bool arg_Result, object[] arg_Params)
		{
			OnComplete(execution, arg_Result, arg_Params);
		});
	}

	void OnComplete(Execution arg_Execution, bool arg_Result, object[] arg_Params)
	{
		if (arg_Execution.m_OnComplete != null)
		{
			arg_Execution.m_OnComplete(arg_Result, arg_Params);
			return;
		}
		if (arg_Result)
			ExecuteNext();
		else
			DebugHelper.Log("[Executor] Step {0} failed: the chain stops.", m_list_Execution.IndexOf(arg_Execution));
	}
}

// model_NormalQuest has "using Excutor;": the namespace the executor once lived in
namespace Excutor
{
}
