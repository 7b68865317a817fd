// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): one named
// input of an input controller and the engine button it presses.
using System;

namespace Custom.UFE
{
	[Serializable]
	public class InputReferences
	{
		public string inputButtonName;
		public ButtonPress engineRelatedButton;

		public InputReferences()
		{
		}

		public InputReferences(string inputButtonName, ButtonPress engineRelatedButton)
		{
			this.inputButtonName = inputButtonName;
			this.engineRelatedButton = engineRelatedButton;
		}
	}
}
