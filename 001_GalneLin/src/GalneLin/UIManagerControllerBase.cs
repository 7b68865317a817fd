/*
 * An empty MonoBehaviour base that UIStateBase keeps as its menu controller.
 */
using System;
using UnityEngine;

namespace GalneLin
{
	[Serializable]
	public class UIManagerControllerBase : MonoBehaviour
	{
		public UIManagerControllerBase()
		{
		}
	}
}
