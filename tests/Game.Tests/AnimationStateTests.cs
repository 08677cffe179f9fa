using UnityEngine;
using Xunit;

public class AnimationStateTests
{
	[Fact]
	public void AnimationStateFollowsTheUnit()
	{
		Battle.Start();
		GameObject model = new GameObject("Model");
		Animator animator = model.AddComponent<Animator>();
		animator.parameters = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(new[] { "Moving", "Dead", "DeathVariation", "Camo", "Fire" }, name => new AnimatorControllerParameter { name = name }));
		animator.states.Add("Base Layer.Death01");
		MaterialStateAnimationController material = model.AddComponent<MaterialStateAnimationController>();
		material.AnimationRoot = model;
		material.StateAnimations = new AnimationClip[11];
		for (int i = 0; i < material.StateAnimations.Length; i++)
		{
			material.StateAnimations[i] = new AnimationClip { length = 1 };
		}

		AnimationState state = new AnimationState();
		state.Instance = model;
		state.Animator = animator;
		state.MaterialController = material;

		// Flags reach the animator only for the parameters that its controller has.
		state.SetMoving(true);
		state.SetAiming(true);
		state.Fire();
		Assert.True(animator.GetBool(Animator.StringToHash("Moving")));
		Assert.False(animator.GetBool(Animator.StringToHash("Aiming")));
		Assert.Contains(Animator.StringToHash("Fire"), animator.triggers);

		// An enemy's camo hides its model; what changes meanwhile reaches the animator on reveal.
		state.SetCamo(true, 1);
		Assert.False(model.activeSelf);
		state.SetMoving(false);
		Assert.True(animator.GetBool(Animator.StringToHash("Moving")));
		state.SetCamo(false, 1);
		Assert.True(model.activeSelf);
		Assert.False(animator.GetBool(Animator.StringToHash("Moving")));

		// Material states go by priority, and a hit flash is held for 0.3 s.
		state.Hit();
		state.UpdateTime(0.1f);
		Assert.Equal(MaterialStateAnimationController.MaterialState.Damaged, material.CurrentState);
		state.SetDeploying(true);
		state.UpdateTime(0.1f);
		Assert.Equal(MaterialStateAnimationController.MaterialState.Damaged, material.CurrentState);
		state.UpdateTime(0.25f);
		Assert.Equal(MaterialStateAnimationController.MaterialState.Placement, material.CurrentState);
		state.SetDeploying(false);

		// A death plays until the material clip and the animator's death state have both ended.
		state.SetDead(true);
		Assert.True(animator.GetBool(Animator.StringToHash("Dead")));
		state.UpdateTime(0.5f);
		Assert.True(state.IsPlayingDeath());
		state.UpdateTime(1);
		Assert.True(state.IsPlayingDeath());
		animator.currentStates[0] = new AnimatorStateInfo { fullPathHash = Animator.StringToHash("Base Layer.Death01"), normalizedTime = 0.5f };
		Assert.True(state.IsPlayingDeath());
		animator.currentStates[0].normalizedTime = 1;
		Assert.False(state.IsPlayingDeath());

		// A model without an animator still plays its material death.
		GameObject plainModel = new GameObject("Plain");
		MaterialStateAnimationController plainMaterial = plainModel.AddComponent<MaterialStateAnimationController>();
		plainMaterial.AnimationRoot = plainModel;
		plainMaterial.StateAnimations = material.StateAnimations;
		AnimationState plain = new AnimationState();
		plain.MaterialController = plainMaterial;
		plain.SetDead(true);
		plain.UpdateTime(0.1f);
		Assert.Equal(MaterialStateAnimationController.MaterialState.Death, plainMaterial.CurrentState);

		// A unit that dies hidden in camo still ends its death.
		GameObject hiddenModel = new GameObject("Hidden");
		Animator hiddenAnimator = hiddenModel.AddComponent<Animator>();
		hiddenAnimator.parameters = animator.parameters;
		hiddenAnimator.states.Add("Base Layer.Death01");
		AnimationState hidden = new AnimationState();
		hidden.Instance = hiddenModel;
		hidden.Animator = hiddenAnimator;
		hidden.SetCamo(true, 1);
		hidden.SetDead(true);
		Assert.True(hidden.IsPlayingDeath());
		hiddenAnimator.currentStates[0] = new AnimatorStateInfo { fullPathHash = Animator.StringToHash("Base Layer.Death01"), normalizedTime = 1 };
		Assert.False(hidden.IsPlayingDeath());

		// An animator without death states, given in its place, plays no death.
		hidden.Animator = new GameObject("Swapped").AddComponent<Animator>();
		Assert.False(hidden.IsPlayingDeath());
	}
}
