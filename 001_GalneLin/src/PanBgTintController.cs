/*
 * Applies per-menu-state tints to background meshes by setting the shader property _TintColor on
 * every material of each listed renderer, using the colour paired with that renderer.
 */
using System;
using UnityEngine;


public class PanBgTintController : MonoBehaviour {

	[Serializable]
	public class Tint {
		[SerializeField]
		private MeshRenderer m_shader;

		[SerializeField]
		private Color32 m_Tintcolor;

		public MeshRenderer MeshRenderer {
			get {
				return m_shader;
			}
		}

		public Color32 TintColor {
			get {
				return m_Tintcolor;
			}
		}
	}

	[Serializable]
	public class PanBgTint {
		[SerializeField]
		private GalneLin.eMenuStates m_menuState;
		[SerializeField]
		private Tint[] m_panBgs;
		[SerializeField]
		private bool m_isToApplyTint;

		public void ApllyTint() {
			if(m_isToApplyTint) {
			if(m_panBgs!=null && m_panBgs.Length>0) {
				for(int i = 0; i < m_panBgs.Length; i++) {
					for(int j = 0; j < m_panBgs[i].MeshRenderer.materials.Length; j++) {
						m_panBgs[i].MeshRenderer.materials[j].SetColor("_TintColor", m_panBgs[i].TintColor);
					}
				}
			}	
			}
		}
	}

	[SerializeField]
	private PanBgTint[] m_bgTint;

	/// <summary>
	/// Indexes m_bgTint by the enum's integer value, so entries must follow the eMenuStates order
	/// and cover the value passed. Entries whose apply flag is off do nothing.
	/// </summary>
	public void ApplyTintToBg(GalneLin.eMenuStates a_currentState) {
		m_bgTint[((int)a_currentState)].ApllyTint();
	}

}
