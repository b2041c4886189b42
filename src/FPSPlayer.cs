using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	// 1000 is full health: the health bar divides by it and RefillPlayerHealth restores it.
	public float hitPoints = 1000;
	public bool crosshairEnabled = true;

	/// <summary>
	/// Reached by SendMessage. At 0 or below health has ended, for whichever controller runs the
	/// scene.
	/// </summary>
	public void ApplyDamage (float damage) {
		hitPoints -= damage;
		if(hitPoints <= 0)
		{
			GameController_TLC2.isPlayerHealthEnded = true;
			MissionManager.isPlayerHealthEnded = true;
		}
	}
}
