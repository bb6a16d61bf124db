using UnityEngine;

// The data on one option button of the hormone menu: its title, its description and whether it was bought.
public class BtnData : MonoBehaviour
{
	public string name;
	public string desc;
	public bool owned;

	// Saves the owned state under the button's own name, with the game's other saved keys.
	public void ApplyChanges()
	{
		DlgManager.GameKeys.Seti( gameObject.name, owned ? 1 : 0, "owned" );
	}
}
