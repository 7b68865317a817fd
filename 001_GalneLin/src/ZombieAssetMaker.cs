using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;
using GalneLin;

/// <summary>
/// Makes one fighter's assets for a fight from its zombie configuration: a copy of the zombie's
/// character model carrying its weapon, and the fighting engine's character asset for it (physics
/// and move set, with the weapon versions of the moves when the zombie carries a weapon). The
/// engine spawns the fighter from these. The source model is deleted once copied, the copies when
/// the fight ends.
/// </summary>
public class ZombieAssetMaker
{
	#region MOVE_DATA
	// Lengths, hit frames and damage (in percent of the attacker's damage) of the moves.
	private const int LIGHT_FRAMES = 24;
	private const int LIGHT_HIT_FRAME = 8;
	private const float LIGHT_DAMAGE = 10.0f;

	private const int MEDIUM_FRAMES = 30;
	private const int MEDIUM_HIT_FRAME = 12;
	private const float MEDIUM_DAMAGE = 15.0f;

	private const int HEAVY_FRAMES = 48;
	private const int HEAVY_HIT_FRAME = 18;
	private const float HEAVY_DAMAGE = 25.0f;

	private const int CLASS_FRAMES = 36;
	private const int CLASS_HIT_FRAME = 14;
	private const float CLASS_DAMAGE = 20.0f;

	private const int SPECIAL_FRAMES = 150;
	private const int SPECIAL_HIT_FRAME = 120;
	private const float SPECIAL_DAMAGE = 100.0f;

	private const int RIP_OFF_FRAMES = 90;
	private const int RIP_OFF_HIT_FRAME = 30;
	private const float RIP_OFF_DAMAGE = 100.0f;

	private const int BLOCK_FRAMES = 20;
	private const int INTRO_FRAMES = 120;
	private const int WIN_FRAMES = 90;
	private const int TAUNT_FRAMES = 60;
	private const int GROGGY_FRAMES = 60;

	/// <summary>
	/// A combo's second input is taken from the frame after the first move's hit until shortly
	/// before the first move ends.
	/// </summary>
	private const int LINK_END_MARGIN = 6;

	private const float HIT_REACH = 1.0f;
	#endregion MOVE_DATA

	#region VARIABLE_DECLARATIONS
	private AbstractZombieConfig m_zombieConfig;
	private GameObject m_sourceCharacter;
	private GameObject m_characterModel;
	private CharacterInfo m_characterInfo;
	private List<MoveInfo> m_allMoves = new List<MoveInfo>();
	#endregion VARIABLE_DECLARATIONS

	public ZombieAssetMaker(AbstractZombieConfig a_zombieConfig)
	{
		m_zombieConfig = a_zombieConfig;
		m_sourceCharacter = LoadSourceCharacter();
		m_characterModel = CopyCharacterWithWeapon();
		m_characterInfo = CreateCharacterInfo();
	}

	#region PROPERTIES
	/// <summary>
	/// The engine's character asset of the fighter.
	/// </summary>
	public CharacterInfo MyCharacterInfo
	{
		get { return m_characterInfo; }
	}
	#endregion PROPERTIES

	#region PUBLIC_METHODS
	public void DeleteSourceCharacterAssetAfterCopying()
	{
		if (null != m_sourceCharacter)
		{
			Object.Destroy(m_sourceCharacter);
			m_sourceCharacter = null;
		}
	}

	public void DeleteAllOnDestroy()
	{
		DeleteSourceCharacterAssetAfterCopying();
		if (null != m_characterModel)
		{
			Object.Destroy(m_characterModel);
			m_characterModel = null;
		}
		for (int i = 0; i < m_allMoves.Count; i++)
		{
			Object.Destroy(m_allMoves[i]);
		}
		m_allMoves.Clear();
		if (null != m_characterInfo)
		{
			Object.Destroy(m_characterInfo);
			m_characterInfo = null;
		}
	}
	#endregion PUBLIC_METHODS

	#region CHARACTER_MODEL
	/// <summary>
	/// The zombie's model: a body and a head mesh. Kept inactive, as an asset.
	/// </summary>
	private GameObject LoadSourceCharacter()
	{
		GameObject character = new GameObject(m_zombieConfig.MyZombie.AssetName);
		character.SetActive(false);
		AddMeshPart(character, "body");
		AddMeshPart(character, "head");
		return character;
	}

	/// <summary>
	/// The fight's copy of the model, with the zombie's weapon in its hand.
	/// </summary>
	private GameObject CopyCharacterWithWeapon()
	{
		GameObject character = Object.Instantiate(m_sourceCharacter);
		character.name = m_zombieConfig.MyZombie.AssetName;
		UfeMeshController meshController = character.AddComponent<UfeMeshController>();

		if (null != m_zombieConfig.MyWeapon)
		{
			GameObject weapon = new GameObject(m_zombieConfig.MyWeapon.MeshName);
			weapon.transform.parent = character.transform;
			weapon.AddComponent<MeshRenderer>();
			weapon.AddComponent<ParticleSystem>();
			meshController.m_weapon = weapon;
		}
		return character;
	}

	private void AddMeshPart(GameObject a_character, string a_partName)
	{
		GameObject part = new GameObject(a_partName);
		part.transform.parent = a_character.transform;
		part.AddComponent<SkinnedMeshRenderer>();
	}
	#endregion CHARACTER_MODEL

	#region CHARACTER_INFO
	private CharacterInfo CreateCharacterInfo()
	{
		CharacterInfo info = ScriptableObject.CreateInstance<CharacterInfo>();
		info.name = m_zombieConfig.MyZombie.AssetName;
		info.characterName = m_zombieConfig.MyZombie.AssetName;
		info.characterPrefab = m_characterModel;
		info.physics = new PhysicsData();
		info.physics.AvgHitReach = HIT_REACH;
		info.moves = CreateMoveSet();
		return info;
	}

	/// <summary>
	/// The moves a button starts from a standing pose, with the combos linked to them: same
	/// direction twice for the medium combos, opposite directions for the heavy ones, and the
	/// zombie class's own pairs for its class combos.
	/// </summary>
	private MoveInfo[] CreateMoveSet()
	{
		MoveInfo tap = CreateMove(eAnimationMovesState.basicAttack_6, ButtonPress.Button1_Tap, LIGHT_FRAMES, LIGHT_HIT_FRAME, LIGHT_DAMAGE);
		MoveInfo left = CreateMove(eAnimationMovesState.basicAttack_1, ButtonPress.Button2_LeftSwipe, LIGHT_FRAMES, LIGHT_HIT_FRAME, LIGHT_DAMAGE);
		MoveInfo right = CreateMove(eAnimationMovesState.basicAttack_2, ButtonPress.Button3_RightSwipe, LIGHT_FRAMES, LIGHT_HIT_FRAME, LIGHT_DAMAGE);
		MoveInfo up = CreateMove(eAnimationMovesState.basicAttack_3, ButtonPress.Button4_UpSwipe, LIGHT_FRAMES, LIGHT_HIT_FRAME, LIGHT_DAMAGE);
		MoveInfo down = CreateMove(eAnimationMovesState.basicAttack_4, ButtonPress.Button5_DownSwipe, LIGHT_FRAMES, LIGHT_HIT_FRAME, LIGHT_DAMAGE);

		// Medium combos.
		AddLink(left, CreateMove(eAnimationMovesState.comboAttack_1, ButtonPress.Button2_LeftSwipe, MEDIUM_FRAMES, MEDIUM_HIT_FRAME, MEDIUM_DAMAGE));
		AddLink(right, CreateMove(eAnimationMovesState.comboAttack_2, ButtonPress.Button3_RightSwipe, MEDIUM_FRAMES, MEDIUM_HIT_FRAME, MEDIUM_DAMAGE));
		AddLink(up, CreateMove(eAnimationMovesState.comboAttack_3, ButtonPress.Button4_UpSwipe, MEDIUM_FRAMES, MEDIUM_HIT_FRAME, MEDIUM_DAMAGE));
		AddLink(down, CreateMove(eAnimationMovesState.comboAttack_4, ButtonPress.Button5_DownSwipe, MEDIUM_FRAMES, MEDIUM_HIT_FRAME, MEDIUM_DAMAGE));
		AddLink(tap, CreateMove(eAnimationMovesState.comboAttack_9, ButtonPress.Button1_Tap, MEDIUM_FRAMES, MEDIUM_HIT_FRAME, MEDIUM_DAMAGE));

		// Heavy combos.
		AddLink(right, CreateMove(eAnimationMovesState.comboAttack_5_ShortCinematic, ButtonPress.Button2_LeftSwipe, HEAVY_FRAMES, HEAVY_HIT_FRAME, HEAVY_DAMAGE));
		AddLink(left, CreateMove(eAnimationMovesState.comboAttack_6_Projectile, ButtonPress.Button3_RightSwipe, HEAVY_FRAMES, HEAVY_HIT_FRAME, HEAVY_DAMAGE));
		AddLink(up, CreateMove(eAnimationMovesState.comboAttack_7_CinematicBite, ButtonPress.Button5_DownSwipe, HEAVY_FRAMES, HEAVY_HIT_FRAME, HEAVY_DAMAGE));
		AddLink(down, CreateMove(eAnimationMovesState.comboAttack_8_KnockDown, ButtonPress.Button4_UpSwipe, HEAVY_FRAMES, HEAVY_HIT_FRAME, HEAVY_DAMAGE));

		// Class combos.
		MoveInfo[] classFirstMoves;
		ButtonPress[] classSecondButtons;
		GetClassCombos(tap, left, right, up, down, out classFirstMoves, out classSecondButtons);
		for (int i = 0; i < classFirstMoves.Length; i++)
		{
			eAnimationMovesState comboState = eAnimationMovesState.comboAttack_10 + i;
			AddLink(classFirstMoves[i], CreateMove(comboState, classSecondButtons[i], CLASS_FRAMES, CLASS_HIT_FRAME, CLASS_DAMAGE));
		}

		return new MoveInfo[]
		{
			tap, left, right, up, down,
			CreateMove(eAnimationMovesState.blockingHighPose, ButtonPress.Button8_TwoFingerHold, BLOCK_FRAMES, -1, 0.0f),
			CreateMove(eAnimationMovesState.sp1_noweapon, ButtonPress.Button9_Special1, SPECIAL_FRAMES, SPECIAL_HIT_FRAME, GetSpecialDamage(0)),
			CreateMove(eAnimationMovesState.sp2_noweapon, ButtonPress.Button10_Special2, SPECIAL_FRAMES, SPECIAL_HIT_FRAME, GetSpecialDamage(1)),
			CreateMove(eAnimationMovesState.sp3_noweapon, ButtonPress.Button13_Special3, SPECIAL_FRAMES, SPECIAL_HIT_FRAME, GetSpecialDamage(2)),
			CreateMove(eAnimationMovesState.ripoff_noweapon, ButtonPress.Button14_RipOff, RIP_OFF_FRAMES, RIP_OFF_HIT_FRAME, RIP_OFF_DAMAGE),
			CreateMove(eAnimationMovesState.ralletec_taunt, ButtonPress.Button15_Taunt, TAUNT_FRAMES, -1, 0.0f),
			CreateMove(eAnimationMovesState.ralletec_groggy, ButtonPress.Button16_Groggy, GROGGY_FRAMES, -1, 0.0f),
			CreateMove(eAnimationMovesState.ralletec_win, ButtonPress.Button17_Win, WIN_FRAMES, -1, 0.0f),
			CreateMove(eAnimationMovesState.ralletec_intro, ButtonPress.Button18_Intro, INTRO_FRAMES, -1, 0.0f)
		};
	}

	/// <summary>
	/// The zombie class's secret combos (comboAttack_10 on): the move each starts from and its
	/// second input.
	/// </summary>
	private void GetClassCombos(MoveInfo a_tap, MoveInfo a_left, MoveInfo a_right, MoveInfo a_up, MoveInfo a_down, out MoveInfo[] a_firstMoves, out ButtonPress[] a_secondButtons)
	{
		switch (m_zombieConfig.MyZombie.Type)
		{
			case eZombieType.BRUTE:
				a_firstMoves = new MoveInfo[] { a_tap, a_tap, a_tap, a_up, a_down };
				a_secondButtons = new ButtonPress[] { ButtonPress.Button3_RightSwipe, ButtonPress.Button2_LeftSwipe, ButtonPress.Button5_DownSwipe, ButtonPress.Button1_Tap, ButtonPress.Button1_Tap };
				break;
			case eZombieType.STALKER:
				a_firstMoves = new MoveInfo[] { a_right, a_right, a_right, a_up, a_left };
				a_secondButtons = new ButtonPress[] { ButtonPress.Button5_DownSwipe, ButtonPress.Button4_UpSwipe, ButtonPress.Button1_Tap, ButtonPress.Button3_RightSwipe, ButtonPress.Button1_Tap };
				break;
			case eZombieType.MAULER:
				a_firstMoves = new MoveInfo[] { a_down, a_down, a_down, a_up, a_left };
				a_secondButtons = new ButtonPress[] { ButtonPress.Button2_LeftSwipe, ButtonPress.Button3_RightSwipe, ButtonPress.Button1_Tap, ButtonPress.Button2_LeftSwipe, ButtonPress.Button1_Tap };
				break;
			default:
				a_firstMoves = new MoveInfo[0];
				a_secondButtons = new ButtonPress[0];
				break;
		}
	}

	/// <summary>
	/// A special's damage is its total damage from the zombie's data.
	/// </summary>
	private float GetSpecialDamage(int a_specialIndex)
	{
		List<SpecialMove> specials = m_zombieConfig.MyZombie.SpecialList;
		if (null != specials && a_specialIndex < specials.Count)
		{
			return specials[a_specialIndex].TotalDamage;
		}
		return SPECIAL_DAMAGE;
	}

	private MoveInfo CreateMove(eAnimationMovesState a_state, ButtonPress a_button, int a_totalFrames, int a_hitFrame, float a_damage)
	{
		MoveInfo move = ScriptableObject.CreateInstance<MoveInfo>();
		move.animState = GetStateWithWeapon(a_state);
		move.name = move.animState.ToString();
		move.buttonExecution = new ButtonPress[] { a_button };
		move.totalFrames = a_totalFrames;
		move.hitFrame = a_hitFrame;
		move.damage = a_damage;
		m_allMoves.Add(move);
		return move;
	}

	/// <summary>
	/// a_combo can be started with its button during a_first's link window.
	/// </summary>
	private void AddLink(MoveInfo a_first, MoveInfo a_combo)
	{
		if (0 == a_first.frameLinks.Length)
		{
			FrameLink link = new FrameLink();
			link.activeFramesBegins = a_first.hitFrame + 1;
			link.activeFramesEnds = a_first.totalFrames - LINK_END_MARGIN;
			a_first.frameLinks = new FrameLink[] { link };
		}
		List<MoveInfo> linkableMoves = new List<MoveInfo>(a_first.frameLinks[0].linkableMoves);
		linkableMoves.Add(a_combo);
		a_first.frameLinks[0].linkableMoves = linkableMoves.ToArray();
	}

	/// <summary>
	/// The weapon version of an attack when the zombie carries a weapon.
	/// </summary>
	private eAnimationMovesState GetStateWithWeapon(eAnimationMovesState a_state)
	{
		if (null == m_zombieConfig.MyWeapon)
		{
			return a_state;
		}
		if (a_state >= eAnimationMovesState.basicAttack_1 && a_state <= eAnimationMovesState.comboAttack_14)
		{
			return eAnimationMovesState.basicAttack_1_weapon + (a_state - eAnimationMovesState.basicAttack_1);
		}
		switch (a_state)
		{
			case eAnimationMovesState.sp1_noweapon:
				return eAnimationMovesState.sp1_weapon;
			case eAnimationMovesState.sp2_noweapon:
				return eAnimationMovesState.sp2_weapon;
			case eAnimationMovesState.sp3_noweapon:
				return eAnimationMovesState.sp3_weapon;
			case eAnimationMovesState.ripoff_noweapon:
				return eAnimationMovesState.ripoff_weapon;
		}
		return a_state;
	}
	#endregion CHARACTER_INFO
}
