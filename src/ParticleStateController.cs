using UnityEngine;

/// <summary>
/// The particle systems of a model: which of them are playing.
/// </summary>
public class ParticleStateController : MonoBehaviour
{
	public bool Firing;
	public bool SecondaryFiring;
	public bool Moving;
	public bool Dying;

	public void TriggerFire( bool reset ) { Firing = true; }
	public void TriggerSecondaryFire() { SecondaryFiring = true; }
	public void StopFiring() { Firing = false; SecondaryFiring = false; }
	public void TriggerMoving() { Moving = true; }
	public void StopMoving() { Moving = false; }
	public void TriggerDeath() { Dying = true; }

	public bool IsAnyActive()
	{
		return Firing || SecondaryFiring || Moving || Dying;
	}
}
