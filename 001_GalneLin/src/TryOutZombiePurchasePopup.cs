using UnityEngine;
using RG.POPUP;
using GalneLin;

/// <summary>
/// Shown when the player comes back to the lab after a try-out fight: it offers the zombie that was
/// tried out, with its card texture and price. Buy opens that zombie's stats screen in the lab,
/// where it can be bought; Later only closes the popup.
/// </summary>
public class TryOutZombiePurchasePopup : PopUp
{
	#region declaration
	/// <summary>
	/// Message text; {0} takes the tried-out zombie's name.
	/// </summary>
	[SerializeField]
	private string m_keyMessage = "KEY_TRY_OUT_PURCHASE_MSG";

	[SerializeField]
	private UILabel m_labMessage;

	[SerializeField]
	private UILabel m_labPrice;

	[SerializeField]
	private UITexture m_zombieTexture;

	private LabManagerController m_labController;

	private AbstractZombieConfig m_tryOutZombieConfig;
	#endregion

	#region UNITY_METHODS
	public override void OnDestroy()
	{
		UnloadTexture();
		base.OnDestroy();
	}
	#endregion

	#region public_methods
	/// <summary>
	/// Must be called while the tried-out zombie is still the selected one, before the lab puts
	/// the player's own zombie back.
	/// </summary>
	public void SetPopup(LabManagerController a_labController)
	{
		m_labController = a_labController;
		m_tryOutZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;

		Zombie zombie = m_tryOutZombieConfig.MyZombie;
		m_labMessage.text = string.Format(I2.Loc.ScriptLocalization.Get(m_keyMessage), I2.Loc.ScriptLocalization.Get(zombie.Name));
		m_labController.SetCurrencyOnLabel(m_labPrice, zombie.Cost);
		m_zombieTexture.mainTexture = AssetBundles.LoadResource(StringIdentifier.GetZombieTexturePath(m_tryOutZombieConfig)) as Texture;
	}

	/// <summary>
	/// Opens the tried-out zombie's stats screen, where the lab's own buy buttons take over.
	/// </summary>
	public void OnBuyClicked()
	{
		m_labController.OptionsController.gameObject.SetActive(false);
		m_labController.LabManager.SelectedZombieConfigOnScreen = m_tryOutZombieConfig;
		m_labController.LabZombieScreenController.ChangeState(LabZombieScreenController.eZombieLabStates.StatsScreen);
		Close();
	}

	public void OnLaterClicked()
	{
		Close();
	}
	#endregion

	#region private_methods
	private void UnloadTexture()
	{
		if (m_zombieTexture != null && m_zombieTexture.mainTexture != null)
		{
			Resources.UnloadAsset(m_zombieTexture.mainTexture);
			m_zombieTexture.mainTexture = null;
		}
	}
	#endregion
}
