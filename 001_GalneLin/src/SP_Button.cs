using System;
using UnityEngine;

/// <summary>
/// The scene's widgets of one fighter's HUD panel: the three special-move buttons with their gauges,
/// locks and animations, the health bar (m_mainFill), the zombie's name and portrait.
/// </summary>
[Serializable]
public class SP_Button
{
	public GameObject sp_1;
	public GameObject sp_2;
	public GameObject sp_3;

	public GameObject Icon_1;
	public GameObject Icon_2;
	public GameObject Icon_3;

	public GameObject sp_lock1;
	public GameObject sp_lock2;
	public GameObject sp_lock3;

	public UISprite fillSp_1;
	public UISprite fillSp_2;
	public UISprite fillSp_3;

	public UISprite ScaleSprite_1;
	public UISprite ScaleSprite_2;
	public UISprite ScaleSprite_3;

	/// <summary>
	/// Played when a gauge turns full, one per special.
	/// </summary>
	public PlayAnimationSet[] m_Animation;

	/// <summary>
	/// The spark that runs along a filling gauge, one per special.
	/// </summary>
	public PlayAnimationSet[] m_SparkAnimation;

	/// <summary>
	/// Full size of the health bar, taken from m_mainFill when the HUD is set up.
	/// </summary>
	public Vector2 m_initialScale;

	public UILabel m_labelName;

	/// <summary>
	/// The health bar; its width follows the fighter's health.
	/// </summary>
	public UISprite m_mainFill;

	/// <summary>
	/// The zombie's portrait.
	/// </summary>
	public UITexture m_zombieIcon;
}
