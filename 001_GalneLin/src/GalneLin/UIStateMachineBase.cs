/*
 * An empty CZF_StateMachine subclass with only an empty constructor and an empty finalizer.
 */
using System;

namespace GalneLin
{
	[Serializable]
	public class UIStateMachineBase : CZF_StateMachine
	{
		public UIStateMachineBase()
		{
		}

		~UIStateMachineBase()
		{
		}
	}
}
