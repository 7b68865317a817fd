/*
 * An empty abstract serializable base with only a protected empty constructor.
 */
using System;
using UnityEngine;

namespace GalneLin
{
	[Serializable]
	public abstract class UIManagerbase
	{
		protected UIManagerbase()
		{
		}
	}
}
