/// <summary>
/// Defines the shared enum sets for a zombie fighting game: store tabs, suggestion text keys and
/// targets, tips, voice-over cues, weapon, zombie, boost and currency kinds, tutorial phases and
/// menu states. It also defines tween directions and triggers, and the fighting engine's input,
/// hit, attack and animation-state sets. There are no methods and no shared state. Members count up
/// from 0 unless a value is assigned, so the position of each member is its stored number. Most
/// sets end in a Max, MAX or LAST member that equals the member count, but some terminators are set
/// to 999 or 9999 instead.
/// </summary>
public enum eStoreTab
{
	New = 0,
	Zombies,
	Weapons,
	Armors,
	Next,

	/// <summary>
	/// Max is 5, one past the last tab, Next.
	/// </summary>
	Max
}

public enum eSuggMsgTitleKey
{
	KEY_TXT_SUGG_TITLE_WEAPON_NEEDED,
	KEY_TXT_SUGG_TITLE_ARMOR_NEEDED,
	KEY_TXT_SUGG_TITLE_ZOMBIE_UPGRADE_NEEDED,
	KEY_TXT_SUGG_TITLE_NEW_STALKER_NEEDED,
	KEY_TXT_SUGG_TITLE_NEW_MAULER_NEEDED,
	KEY_TXT_SUGG_TITLE_NEW_BRUTE_NEEDED,
	KEY_TXT_SUGG_TITLE_STALKER_NEEDED,
	KEY_TXT_SUGG_TITLE_MAULER_NEEDED,
	KEY_TXT_SUGG_TITLE_BRUTE_NEEDED,
	KEY_TXT_SUGG_TITLE_NEW_ZOMBIE_NEEDED,
	/// <summary>
	/// NONE is declared last, so it takes the value 10, after the ten title keys.
	/// </summary>
	KEY_TXT_SUGG_TITLE_NONE
}
public enum eSuggSysMsgKey
{
	KEY_TXT_SUGG_MSG_BUY_EQUIP_WEAPON,
	KEY_TXT_SUGG_MSG_BUY_EQUIP_ARMOR,
	KEY_TXT_SUGG_MSG_THAT_WAS_CLOSE_UPGRADE_ZOMBIE,
	KEY_TXT_SUGG_MSG_RIGHT_TIME_TO_UPGRADE_ZOMBIETYPE,
	KEY_TXT_SUGG_MSG_BUY_UNLOCKED_ZOMBIE,
	KEY_TXT_SUGG_MSG_MAULER_BETTER_VS_STALKER,
	KEY_TXT_SUGG_MSG_BRUTES_BETTER_VS_MAULERS,
	KEY_TXT_SUGG_MSG_STALKER_BETTER_VS_BRUTES,
	KEY_TXT_SUGG_MSG_THAT_WAS_TOUGH_EQUIP_HIGHER_ZOMBIE,
	KEY_TXT_SUGG_MSG_NONE
}
/// <summary>
/// SUGGESTION_1 is 0, so SUGGESTION_n has the value n - 1; for example, SUGGESTION_61 is 60 and MAX
/// is 61.
/// </summary>
public enum eSuggestionID
{
	SUGGESTION_1,
	SUGGESTION_2,
	SUGGESTION_3,
	SUGGESTION_4,
	SUGGESTION_5,
	SUGGESTION_6,
	SUGGESTION_7,
	SUGGESTION_8,
	SUGGESTION_9,
	SUGGESTION_10,
	SUGGESTION_11,
	SUGGESTION_12,
	SUGGESTION_13,
	SUGGESTION_14,
	SUGGESTION_15,
	SUGGESTION_16,
	SUGGESTION_17,
	SUGGESTION_18,
	SUGGESTION_19,
	SUGGESTION_20,
	SUGGESTION_21,
	SUGGESTION_22,
	SUGGESTION_23,
	SUGGESTION_24,
	SUGGESTION_25,
	SUGGESTION_26,
	SUGGESTION_27,
	SUGGESTION_28,
	SUGGESTION_29,
	SUGGESTION_30,
	SUGGESTION_31,
	SUGGESTION_32,
	SUGGESTION_33,
	SUGGESTION_34,
	SUGGESTION_35,
	SUGGESTION_36,
	SUGGESTION_37,
	SUGGESTION_38,
	SUGGESTION_39,
	SUGGESTION_40,
	SUGGESTION_41,
	SUGGESTION_42,
	SUGGESTION_43,
	SUGGESTION_44,
	SUGGESTION_45,
	SUGGESTION_46,
	SUGGESTION_47,
	SUGGESTION_48,
	SUGGESTION_49,
	SUGGESTION_50,
	SUGGESTION_51,
	SUGGESTION_52,
	SUGGESTION_53,
	SUGGESTION_54,
	SUGGESTION_55,
	SUGGESTION_56,
	SUGGESTION_57,
	SUGGESTION_58,
	SUGGESTION_59,
	SUGGESTION_60,
	SUGGESTION_61,
	MAX
}


public enum eTakeToStore
{
	BRUTE_STORE,
	MAULER_STORE,
	STALKER_STORE,
	ZOMBIE_DETAIL_STORE,
	EQUIPPED_ZOMBIETYPE_WEAPON_STORE,
	ARMOR_DETAIL_STORE,
	/// <summary>
	/// NONE_SPECIFIC is 6, after the six named store targets.
	/// </summary>
	NONE_SPECIFIC


}
public enum eTipType
{
	TIPS_LOADING,
	TIPS_STORE_ZOMBIE,
	TIPS_STORE_WEAPON,
	TIPS_STORE_ARMOR,
	
	BOOST,

	/// <summary>
	/// MAX is 5; BOOST, at 4, is the only entry not prefixed TIPS_.
	/// </summary>
	MAX
}

/// <summary>
/// Internal, so it is visible only inside this assembly, unlike the public enums around it.
/// </summary>
internal enum pelroTixAnimStates
{
	COMING,
	ONSCREEN,
	LEAVING
}
public enum pelroTixCharLocation
{
	Prefight = 0,
	Store,
	Result,
	Bio,

	Max
}
public enum pelroTixClips
{
	Idle,
	RandomIdle,
	DemoMove,

	Max
}

public enum eVOType
{
	CREEPYLAUGH,	
	CREEPYLAUGHNARR,
	SHORTLAUGH,
	MARVELOUS,	
	MARVELOUSWIN,	
	WELCOMEFREAK,	
	FRNDTAUNT,	
	KNOCKTAUNT,	
	KNOCKTAUNTCOMMON,	
	HURTTAUNTFIGHT3,	
	HURTTAUNT,	
	CAREFULTAUNT,
	NOOOOOO,
	FIGHT,	
	YOUWIN,	
	ENEMYWIN,	
	FINISHHIM,
	RESTINPIECES,
	/// <summary>
	/// NONE is pinned at 999, so the cues keep the values 0 to 17. No count member exists, and NONE
	/// is not one past the last cue.
	/// </summary>
	NONE = 999
}

public enum eWeaponType
{
	HAMMER,
	AXE,
	KNIFE,

	MAX
}
public enum eYESNOANY { YES, NO, ANY }
/// <summary>
/// BRUTE, MAULER and STALKER have the values 0, 1 and 2 here and in eZombieType, so a cast between
/// the two enums keeps these names. CLASS_FREE is 3 and ANY is 4, which eZombieType does not have.
/// </summary>
public enum eZombieFightType
{
	BRUTE,
	MAULER,
	STALKER,
	CLASS_FREE,
	ANY,
}
namespace AnimationOrTween
{
	/// <summary>
	/// The values are signed: Reverse is -1, Toggle is 0 and Forward is 1.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	/// <summary>
	/// The numbers line up with Direction: DisableAfterReverse matches Reverse at -1 and
	/// DisableAfterForward matches Forward at 1.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay
	}

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
namespace GalneLin
{
	/// <summary>
	/// The six boosts take the values 0 to 5. MAX is set to 999, so it is not their count.
	/// </summary>
	public enum eBoostType
	{
		HEALTHBOOST,
		DOUBLEDAMAGE,
		REFLEXBOOST,
		INVINCIBILITY,
		ORGAN_DONAR,
		SPECIALBOOST,
		MAX = 999
	}

	/// <summary>
	/// The values are explicit and out of order. MAX is 2, between silver (1) and gold (3), so
	/// values below MAX cover only NONE and silver coins.
	/// </summary>
	public enum eCurrencyType{
		NONE	=	0,
		CURRENCY_SILVER_COINS	=	1,
		MAX		=	2,
		CURRENCY_GOLD_COINS		=	3,
		COMBO	=	4
	}

	

	/// <summary>
	/// FTUE_NONE is -1, so FTUE_INGAME starts at 0 and MAX comes out as 11.
	/// </summary>
	public enum eFtuePhases
	{		
		FTUE_NONE =-1,
		FTUE_INGAME,
		FTUE_RESULT,
		FTUE_ZOMBIE_STORE,
		FTUE_ZOMBIE_UPGRADE,
		FTUE_ZOMBIE_WEAPON,
		FTUE_ZOMBIE_ARMOR,
		FTUE_MENU_1,
		FTUE_MENU_2,
		FTUE_PENDING ,
		FTUE_COMPLET,
		FTUE_FORCE_COMPLETE,
		MAX
	}

	/// <summary>
	/// NONE is 0, so the thirteen real states run from 1 to 13 and LAST is 14.
	/// </summary>
	public enum eMenuStates
	{
		NONE = 0,
		LEAGUE_SELECTION,
		DAILY_BONUS,
		SETTINGS,
		HANGOUT,
		PLAYER_PROFILE,
		IN_APP_PURCHASE_SERVER,
		ACHIEVEMENTS,
		GACHA_INVENTORY,
		PRE_FIGHT,
		LAB,
		RESULT,
		SUNSHINE_ANIM,
		ACHIEVEMENT_POPUP_SCREEN,
		LAST
	}

	public enum eParserType
	{
		RESOURCE,
		CACHED_DATA,
		ABSOLUTE,
		GAME_VAR_DATA,
		MAX
	}


	public enum eWranglerRewardType
	{
		GET_COINS	=	0,
		GET_SPIN	,
		MAX
	}

	/// <summary>
	/// MAX is 3, the count of the zombie types. NONE is pinned at 9999, well outside 0 to 2.
	/// </summary>
	public enum eZombieType {
		BRUTE = 0,
		MAULER,
		STALKER,
		MAX,
		NONE = 9999
	}

}

namespace NativeDialogModes {
	public enum eModes{
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
namespace Custom.UFE
{
	public enum Player {
		Player1,
		Player2
	}
	public enum CombatStances {
		Stance1,
		Stance2,
		Stance3,
		Stance4,
		Stance5,
		Stance6,
		Stance7,
		Stance8,
		Stance9,
		Stance10
	}
	/// <summary>
	/// Foward is 0, so each ButtonN member has the value N + 3. For example, Button1_Tap is 4 and
	/// Button18_Intro is 21, which leaves Start at 22.
	/// </summary>
	public enum ButtonPress { 
		Foward, 
		Back, 
		Up, 
		Down,
		Button1_Tap,
		Button2_LeftSwipe,
		Button3_RightSwipe,
		Button4_UpSwipe,
		Button5_DownSwipe,
		Button6_DoubleSwipeUp,
		Button7_DoubleSwipeDown,
		Button8_TwoFingerHold,
		Button9_Special1,
		Button10_Special2,
		Button11_Forward,
		Button12_Backward,
		Button13_Special3,
		Button14_RipOff,
		Button15_Taunt,
		Button16_Groggy,
		Button17_Win,
		Button18_Intro,
		Start
	};
	public enum InputManagerType { UnityInputManager, cInput , ControlFreak };
	public enum InputType { HorizontalAxis, VerticalAxis, Button };
	public enum Side { Left, Right };
	
	// Animations
	public enum AnimationType { Legacy, Mecanim };

	/// <summary>
	/// Idle is 0 here but idle is 5 in eAnimationMovesState, and TakeOff exists only here. A cast
	/// between the two enums therefore does not keep names.
	/// </summary>
	public enum BasicMoveReference 
	{ 
		Idle, 
		MoveForward, 
		MoveBack, 
		TakeOff, 
		JumpStraight, 
		JumpBack, 
		JumpForward, 
		FallStraight,
		FallBack, 
		FallForward, 
		Landing,
		Crouching, 
		BlockingCrouchingPose,
		BlockingCrouchingHit,
		BlockingHighPose,
		BlockingHighHit,
		BlockingLowHit,
		BlockingAirPose, 
		BlockingAirHit, 
		ParryCrouching, 
		ParryHigh, 
		ParryAir,
		Bounce, 
		FallingFromBounce,
		FallDown,
		GetHitCrouching, 
		GetHitHigh, 
		GetHitLow, 
		GetHitHighKnockdown,
		GetHitHighLowKnockdown,
		GetHitAir, 
		GetHitCrumple, 
		GetHitKnockBack, 
		GetHitSweep,
		StandUp
	};

	/// <summary>
	/// Each attack kind is followed by its weapon form, so the weapon value is the plain value + 1.
	/// For example, LightAttack is 1 and LightAttackWeapon is 2, and MAX ends at 13.
	/// </summary>
	public enum eAttackCategory
	{
		None,
		LightAttack,
		LightAttackWeapon,
		MediumComboAttack,
		MediumComboAttackWeapon,
		HeavyComboAttack,
		HeavyComboAttackWeapon,
		ClassComboAttack,
		ClassComboAttackWeapon,
		SpecialAttack,
		SpecialAttackWeapon,
		RipOff,
		RipOffWeapon,
		MAX
	}

	public enum AnimationFlow { MorePrecision, Smoother };
	public enum HitBoxShape { circle, rectangle };
	public enum HitBoxType { high, low };
	public enum CollisionType { bodyCollider, hitCollider, noCollider, throwCollider };
	/// <summary>
	/// None, HoldBack and AutoBlock take 0 to 2, so HoldButtonN is N + 2. HoldButton18 is 20,
	/// giving the same eighteen button slots as ButtonPress.
	/// </summary>
	public enum BlockType { None, HoldBack, AutoBlock, HoldButton1, HoldButton2, HoldButton3, HoldButton4, HoldButton5, HoldButton6, HoldButton7, HoldButton8, HoldButton9, HoldButton10, HoldButton11, HoldButton12, HoldButton13, HoldButton14, HoldButton15, HoldButton16, HoldButton17, HoldButton18 };
	public enum Gender { Unknown, Male, Female };
	/// <summary>
	/// This uses the same layout as BlockType: TapBack is 1 and TapForward is 2, so TapButtonN is N
	/// + 2.
	/// </summary>
	public enum ParryType { None, TapBack, TapForward, TapButton1, TapButton2, TapButton3, TapButton4, TapButton5, TapButton6, TapButton7, TapButton8, TapButton9, TapButton10, TapButton11, TapButton12, TapButton13, TapButton14, TapButton15, TapButton16, TapButton17, TapButton18 };
	public enum HitConfirmType { Hit, Throw };
	public enum HitType { HighLow, Low, Overhead, Launcher, HighKnockdown, MidKnockdown, KnockBack, Sweep };
	public enum StandUpOptions { None, DefaultClip, HighKnockdownClip, LowKnockdownClip, SweepClip };
	public enum HitStrengh { Weak, Medium, Heavy, Crumple, Custom1, Custom2, Custom3, Custom4, Custom5, Custom6, Custom7 };
	public enum AttackType { Regular, Special, EX, Super };
	public enum HitStunType { FrameAdvantage, Frames, Seconds };
	public enum DamageType { Percentage, Points };
	public enum ProjectileType { Shot, Beam }
	public enum eProjectileType { PhysicsBased, Animated }
	public enum ParryStunType { Fixed, BlockStunPercentage }
	public enum ClipNum { Clip1, Clip2, Clip3, Clip4, Clip5, Clip6 };
	public enum FontId { Font1, Font2, Font3, Font4, Font5, Font6, Font7, Font8, Font9, Font10 };
	public enum CounterMoveType { MoveFilter, SpecificMove }
	public enum LinkType { HitConfirm, CounterMove, NoConditions }
	public enum OpponentDistance { Any, VeryClose, Close, Mid, Far, VeryFar, Other }
	public enum PossibleStates { Stand, Crouch, StraightJump, ForwardJump, BackJump, Down }
	public enum SubStates { MovingForward, MovingBack, Idle, Blocking, Stunned }
	public enum JumpArc { Any, TakeOff, Jumping, Top, Falling, Landing, Other }
	public enum AirJuggleDeteriorationType { ComboHits, AirHits }
	/// <summary>
	/// LAST is 5, the count of the five states before it.
	/// </summary>
	public enum FalseAIStates { attack, block, fwd, bk, idle, LAST }; 
	public enum Sizes { None, Small, Medium, High }
	public enum ExecutionBufferType { OnlyMoveLinks, AnyMove, NoBuffer };
	public enum CinematicType { CameraEditor, AnimationFile, Prefab };



	/// <summary>
	/// Every _reaction member comes right after its move, so a reaction is the move's value + 1.
	/// For example, sp1_noweapon is the reaction's value minus 1. Weapon forms are grouped in a
	/// later block, so unlike eAttackCategory, there is no fixed offset from a plain attack to its
	/// weapon form.
	/// </summary>
	public enum eAnimationMovesState
	{
		none,
		
		cinematicIntro,
		cinematicOutro,
	
		intro,
		outro,
	
		idle,
		moveForward,
		moveBack,
	
		jumpStraight,
		jumpBack,
		jumpForward,
	
		fallStraight,
		fallBack,
		fallForward,
	
		landing,
		crouching,
	
		blockingCrouchingPose,
		blockingCrouchingHit,
		blockingHighPose,
		blockingHighHit,
		blockingLowHit,
		blockingAirPose,
		blockingAirHit,
	
		parryCrouching,
		parryHigh,
		parryAir,
	
		bounce,
		fallingFromBounce,
	
		fallDown,
	
		getHitCrouching,
		getHitHigh,
		getHitLow,
		getHitHighKnockdown,
		getHitHighLowKnockdown,
		getHitAir,
		getHitCrumple,
		getHitKnockBack,
		getHitSweep,
	
		standUp,
	
		dashforward,
		dashbackward,
	
		basicAttack_1,
		basicAttack_2,
		basicAttack_3,
		basicAttack_4,
		basicAttack_5,
		basicAttack_6,
	
		comboAttack_1,
		comboAttack_2,
		comboAttack_3,
		comboAttack_4,
		comboAttack_5_ShortCinematic,
		comboAttack_5_ShortCinematic_reaction,
	
		comboAttack_6_Projectile,

		comboAttack_7_CinematicBite,
		comboAttack_7_CinematicBite_reaction,

		comboAttack_8_KnockDown,
		comboAttack_9,
		comboAttack_10,
		comboAttack_11,
		comboAttack_12,
		comboAttack_13,
		comboAttack_14,
	
		ralletec_intro,

		sp1_noweapon,
		sp1_noweapon_reaction,	

		sp1_weapon,
		sp1_weapon_reaction,
	
		sp2_noweapon,
		sp2_noweapon_reaction,
	
		sp2_weapon,
		sp2_weapon_reaction,
	
		sp3_noweapon,
		sp3_noweapon_reaction,
	
		sp3_weapon,
		sp3_weapon_reaction,
	
		ripoff_noweapon,
		ripoff_noweapon_reaction,
	
		ripoff_weapon,
		ripoff_weapon_reaction,
	
		/// <summary>
		/// Weapon basic attacks start here, well after basicAttack_1 to basicAttack_6. The gap
		/// between an attack and its weapon form is therefore set by the block layout and not by a
		/// fixed step.
		/// </summary>
		basicAttack_1_weapon,
		basicAttack_2_weapon,
		basicAttack_3_weapon,
		basicAttack_4_weapon,
		basicAttack_5_weapon,
		basicAttack_6_weapon,
	
		comboAttack_1_weapon,
		comboAttack_2_weapon,
		comboAttack_3_weapon,
		comboAttack_4_weapon,
		comboAttack_5_ShortCinematic_weapon,
		comboAttack_5_ShortCinematic_weapon_reaction,
	
		comboAttack_6_Projectile_weapon,

		comboAttack_7_CinematicBite_weapon,
		comboAttack_7_CinematicBite_weapon_reaction,

		comboAttack_8_KnockDown_weapon,
		comboAttack_9_weapon,
		comboAttack_10_weapon,
		comboAttack_11_weapon,
		comboAttack_12_weapon,
		comboAttack_13_weapon,
		comboAttack_14_weapon,
	
		ralletec_groggy,	

		ralletec_win,
		ralletec_taunt,
	
		/// <summary>
		/// LAST is declared after ralletec_taunt and equals the count of all the moves before it.
		/// </summary>
		LAST
	};


	 /// <summary>
	 /// None is 0, so the eight cinematic kinds take the values 1 to 8, with eWin at 8.
	 /// </summary>
	 public enum eCinematicMoveType
	 {
		None = 0,
		eRalletecIntro,
		eSpecialMove1,
		eSpecialMove2,
		eSpecialMove3,
		eRipOff,
		eComboAttack5,
		eComboAttack7,
		eWin
	 }
}
