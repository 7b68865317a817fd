using UnityEngine;
using Custom.UFE;

/// <summary>
/// A fighter's own sounds, on the fighter's object: the zombie's hit, block and taunt sounds, played
/// from the zombie's sound group (named after its key) as the fighter's events come in.
/// </summary>
public class AudioSFXControllerInGame : MonoBehaviour
{
	#region INSPECTOR_VARS
	[SerializeField]
	private string m_hitSound = "ufz_sfx_hit";

	[SerializeField]
	private string m_blockSound = "ufz_sfx_block";

	[SerializeField]
	private string m_tauntSound = "ufz_sfx_taunt_fight";
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private InGameEventManager m_evtMgr;
	private string m_soundGroup;
	#endregion MY_VARS

	#region UNITY_METHODS
	void OnDestroy()
	{
		if (null != m_evtMgr)
		{
			m_evtMgr.m_IAmDamagedOnHit -= OnDamaged;
			m_evtMgr.m_MyTauntDone -= OnTaunt;
			m_evtMgr = null;
		}
	}
	#endregion UNITY_METHODS

	#region PUBLIC_METHODS
	public void Init(CharacterController a_controller)
	{
		m_soundGroup = a_controller.MyZombieConfig.MyZombie.Key.ToLower();
		m_evtMgr = a_controller.MyControlScript.InGameEvtMgr;
		m_evtMgr.m_IAmDamagedOnHit += OnDamaged;
		m_evtMgr.m_MyTauntDone += OnTaunt;
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	private void OnDamaged(float a_damage, Transform a_hitTransform, bool a_isInBlock, eAnimationMovesState a_attackState)
	{
		MasterAudio.PlaySound(m_soundGroup, 1.0f, null, 0.0f, a_isInBlock ? m_blockSound : m_hitSound);
	}

	private void OnTaunt()
	{
		MasterAudio.PlaySound(m_soundGroup, 1.0f, null, 0.0f, m_tauntSound);
	}
	#endregion PRIVATE_METHODS
}
