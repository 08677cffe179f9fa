/*
 * Owns the live reward animations, creating one per request and ticking each in Update until it
 * finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardAnimationManager : Singleton<RewardAnimationManager>
{
	public enum RewardType
	{
		Supplies,
		Gold,
		XP,
		Medals
	};

	public void Update()
	{
		// Iterating backward lets finished entries be removed without skipping the next one.
		for (int i = _animations.Count - 1; i >= 0 ; i--)
		{
			_animations[i].Update();

			if (_animations[i].IsFinished)
				_animations.RemoveAt(i);
		}
	}

	public void CreateRewardAnimation(RewardType type, Transform startTransform)
	{
		RewardAnimation anim = new RewardAnimation(type, startTransform);

		_animations.Add(anim);
	}

	private List<RewardAnimation> _animations = new List<RewardAnimation>();
}
