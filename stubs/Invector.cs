// Stand-in for the Invector character controller, which no registry serves: only what the game's scripts touch.
using UnityEngine;

namespace Invector.vShooter
{
	public class vShooterMeleeInput : MonoBehaviour { }
}

namespace Invector.vCharacterController
{
	public class vThirdPersonController : MonoBehaviour
	{
		public float currentHealth;
	}
}
