// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the base of
// a fighter's input controller. It holds the named inputs (each pressing one engine button), which
// of them are enabled, and the held directions; a press of an enabled input goes to the fighter's
// ControlsScript at once, a held direction is read by it every engine step.
using System.Collections.Generic;
using UnityEngine;

namespace Custom.UFE
{
	public class AbstractInputController : MonoBehaviour
	{
		public InputReferences[] inputReferences = new InputReferences[0];

		private readonly HashSet<string> m_disabledInputs = new HashSet<string>();
		private readonly HashSet<ButtonPress> m_heldButtons = new HashSet<ButtonPress>();
		private readonly HashSet<ButtonPress> m_pulsedButtons = new HashSet<ButtonPress>();
		private ControlsScript m_controlsScript;

		#region public methods
		public void EnableDisableAllInputs(bool a_enable)
		{
			foreach (InputReferences input in inputReferences)
			{
				SetEnabled(input.inputButtonName, a_enable);
			}
		}

		public void EnableInput(string a_inputName)
		{
			SetEnabled(a_inputName, true);
		}

		public void EnableInput(InputReferences a_input)
		{
			SetEnabled(a_input.inputButtonName, true);
		}

		public void DisableInput(InputReferences a_input)
		{
			SetEnabled(a_input.inputButtonName, false);
		}

		/// <summary>
		/// Lets go of the input if it is held.
		/// </summary>
		public void ResetInput(string a_inputName)
		{
			InputReferences input = FindInput(a_inputName);
			if (null != input)
			{
				m_heldButtons.Remove(input.engineRelatedButton);
				m_pulsedButtons.Remove(input.engineRelatedButton);
			}
		}
		#endregion

		#region for the controllers
		/// <summary>
		/// Presses the input's button once, if the input is enabled.
		/// </summary>
		protected void PressInput(string a_inputName)
		{
			InputReferences input = FindInput(a_inputName);
			if (null == input || m_disabledInputs.Contains(a_inputName) || null == m_controlsScript)
			{
				return;
			}
			m_controlsScript.OnButtonPressed(input.engineRelatedButton);
		}

		/// <summary>
		/// Holds the input's button down (if the input is enabled) or lets it go.
		/// </summary>
		protected void HoldInput(string a_inputName, bool a_isHeld)
		{
			InputReferences input = FindInput(a_inputName);
			if (null == input)
			{
				return;
			}
			if (a_isHeld && !m_disabledInputs.Contains(a_inputName))
			{
				m_heldButtons.Add(input.engineRelatedButton);
			}
			else if (!a_isHeld)
			{
				m_heldButtons.Remove(input.engineRelatedButton);
			}
		}

		/// <summary>
		/// Holds the input's button down for the next engine step only (if the input is enabled).
		/// </summary>
		protected void PulseInput(string a_inputName)
		{
			InputReferences input = FindInput(a_inputName);
			if (null != input && !m_disabledInputs.Contains(a_inputName))
			{
				m_pulsedButtons.Add(input.engineRelatedButton);
			}
		}

		/// <summary>
		/// Lets go of every held button.
		/// </summary>
		protected void ReleaseAllInputs()
		{
			m_heldButtons.Clear();
			m_pulsedButtons.Clear();
		}
		#endregion

		#region for the engine
		internal void Attach(ControlsScript a_controlsScript)
		{
			m_controlsScript = a_controlsScript;
		}

		/// <summary>
		/// Whether the button is down in this engine step; a one-step hold is used up by the read.
		/// </summary>
		internal bool GetButton(ButtonPress a_button)
		{
			bool pulsed = m_pulsedButtons.Remove(a_button);
			return pulsed || m_heldButtons.Contains(a_button);
		}
		#endregion

		private void SetEnabled(string a_inputName, bool a_enable)
		{
			if (a_enable)
			{
				m_disabledInputs.Remove(a_inputName);
			}
			else
			{
				m_disabledInputs.Add(a_inputName);
				ResetInput(a_inputName);
			}
		}

		private InputReferences FindInput(string a_inputName)
		{
			foreach (InputReferences input in inputReferences)
			{
				if (input.inputButtonName == a_inputName)
				{
					return input;
				}
			}
			return null;
		}
	}
}
