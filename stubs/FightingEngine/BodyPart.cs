// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the body
// parts a character's effects can be attached to. Only the parts the game names are listed.
namespace Custom.UFE
{
	public enum BodyPart
	{
		none,
		head
	}
}
