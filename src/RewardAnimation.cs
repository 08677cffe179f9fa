/*
 * Runs one reward particle. The constructor launches it, picking a particle by reward type and
 * creating it at the start transform. Each Update waits for the particle's tween to arrive, then
 * starts the matching value ticker and marks the animation finished.
 */
using UnityEngine;

public class RewardAnimation
{
	public bool IsRunning { get { return _currentState == State.Running; } }
	public bool IsFinished { get { return _currentState == State.Finished; } }
	
	public RewardAnimation(RewardAnimationManager.RewardType type, Transform startTransform)
	{
		_rewardType = type;
		Launch(startTransform);
	}

	public void Launch(Transform startTransform)
	{
		if (_currentState == State.Waiting)
		{
			string particleName = string.Empty;

			switch (_rewardType)
			{
				case RewardAnimationManager.RewardType.Gold:
					particleName = "ParticleGold";
					break;
				case RewardAnimationManager.RewardType.XP:
					particleName = "ParticleXP";
					break;
				case RewardAnimationManager.RewardType.Medals:
					particleName = "ParticleMedals";
					break;
				case RewardAnimationManager.RewardType.Supplies:
					particleName = "ParticleSupplies";
					break;
				default:
					particleName = "ParticleStar";
					break;
			}

			_particleObject = Singleton<GUIParticleController>.Instance.CreateParticle(particleName, startTransform);
			// With no particle created the animation stays Waiting, so a later Launch call can try
			// again.
			if (_particleObject != null)
			{
				_particleTween = _particleObject.GetComponent<GUITransformTween>();
				_currentState = State.Running;
			}
		}
	}

	public void Update()
	{
		if (_currentState == State.Running && _particleTween != null && _particleTween.DestinationReached)
		{
			// The ticker for this reward type starts only on arrival, so the shown value changes
			// as the particle lands.
			Singleton<ValueTickerManager>.Instance.LaunchTicker(_rewardType);
			_currentState = State.Finished;
		}
	}

	private enum State
	{
		Waiting,
		Running,
		Finished
	}
	
	private State _currentState = State.Waiting;
	private RewardAnimationManager.RewardType _rewardType;
	private GameObject _particleObject;
	private GUITransformTween _particleTween;
}
