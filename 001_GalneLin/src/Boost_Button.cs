using System;
using UnityEngine;

/// <summary>
/// The scene's two boost buttons of one fighter's HUD: Boost_1 for the normal boost, Boost_2 for
/// the special boost.
/// </summary>
[Serializable]
public class Boost_Button
{
	public BoostItem Boost_1;
	public BoostItem Boost_2;

	/// <summary>
	/// One boost button. It is usable until its boost is used (BoostButtonActive(false)); SetDisable
	/// turns it off for a while without forgetting that.
	/// </summary>
	[Serializable]
	public class BoostItem
	{
		public GameObject Boost_GameObj;

		/// <summary>
		/// sprite[0] shows the boost's icon.
		/// </summary>
		public UISprite[] sprite;

		private bool m_isActive = true;
		private bool m_isDisabled = false;

		public void BoostButtonActive(bool a_isActive)
		{
			m_isActive = a_isActive;
			Refresh();
		}

		public void SetDisable(bool a_isDisabled)
		{
			m_isDisabled = a_isDisabled;
			Refresh();
		}

		/// <summary>
		/// A usable button is drawn opaque and takes touches; otherwise it is greyed out.
		/// </summary>
		private void Refresh()
		{
			bool isUsable = m_isActive && !m_isDisabled;

			Collider buttonCollider = Boost_GameObj.GetComponent<Collider>();
			if (null != buttonCollider)
			{
				buttonCollider.enabled = isUsable;
			}

			for (int i = 0; i < sprite.Length; i++)
			{
				sprite[i].alpha = isUsable ? 1.0f : 0.5f;
			}
		}
	}
}
