/*
 * Starts a reward animation of the set type from this object's transform.
 */
using UnityEngine;

public class GUIRewardAnimation : MonoBehaviour
{
	public RewardAnimationManager.RewardType RewardType;

	public void Launch()
	{
		Singleton<RewardAnimationManager>.Instance.CreateRewardAnimation(RewardType, transform);
	}
}
