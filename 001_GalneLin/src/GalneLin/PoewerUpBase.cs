/*
 * An empty abstract serializable base with only an empty constructor and an empty finalizer.
 */
using System;

namespace GalneLin
{
	[Serializable]
	public abstract class PoewerUpBase
	{
		public PoewerUpBase()
		{
		}

		~PoewerUpBase()
		{
		}
	}
}
