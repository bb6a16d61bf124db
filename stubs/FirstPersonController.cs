// A stand-in for the first-person controller of Unity's Standard Assets, not the controller: only
// the cursor lock of its mouse look, which the game's scripts set.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class MouseLook
	{
		public bool m_cursorIsLocked = true;
	}

	public class FirstPersonController : MonoBehaviour
	{
		public MouseLook m_MouseLook = new MouseLook();
	}
}
