/// <summary>
/// Watches one fighter for the fight; built for each fighter once the engine has set it up.
/// </summary>
public class Observer
{
	private CharacterController m_characterController;

	public Observer(CharacterController a_characterController)
	{
		m_characterController = a_characterController;
	}
}
