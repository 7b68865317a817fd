/*
 * MonoBehaviour behind one UI screen. A UIStateBase registers itself through RegisterStateManager
 * and shows or hides the screen through SetActive. It also keeps one state-change callback and
 * offers overridable enter and leave animation hooks.
 */
using System;
using UnityEngine;

namespace GalneLin
{
	[Serializable]
	public class UIControllerBase : MonoBehaviour, MenuAnimInterface
	{
		public MyDelegates.DelegateVoidSingleParam<int> m_onChangeState;

		protected UIStateBase m_stateBase;

		public UIStateBase CurrentStateBase
		{
			get
			{
				return this.m_stateBase;
			}
		}

		public UIControllerBase()
		{
		}

		public void RegisterCallbacks(MyDelegates.DelegateVoidSingleParam<int> a_onChangeState)
		{
			this.m_onChangeState = a_onChangeState;
		}

		public void RegisterCallbacks(MyDelegates.DelegateVoid a_onBackClicked)
		{
		}

		public virtual void OnUpdate(float factor, bool isFinished)
		{
		}

		/// <summary>
		/// Drops the callback so a destroyed screen no longer keeps its target referenced.
		/// </summary>
		private void OnDestroy()
		{
			this.m_onChangeState = null;
		}

		public virtual void OnEnterAnimationStart()
		{
		}

		public virtual void OnEnterAnimationEnd()
		{
		}

		public virtual void OnLeaveAnimationStart()
		{
		}

		public virtual void OnLeaveAnimationEnd()
		{
		}

		public void RegisterStateManager(UIStateBase a_stateBase)
		{
			this.m_stateBase = a_stateBase;
		}

		public void SetActive(bool a_isActive)
		{
			base.gameObject.SetActive(a_isActive);
		}
	}
}
