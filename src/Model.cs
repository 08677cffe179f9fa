using UnityEngine;

/// <summary>
/// The unit's model under its GameObject, with its animation state and its turret nodes. A
/// model's animator and material controller, when it has them, drive the animation state.
/// </summary>
public class Model : EntityPlugin< ModelDefinition >
{
	public AnimationState AnimationState;
	public ModelNode TurretNode;
	public ModelNode SecondaryTurretNode;

	private GameObject _instance;

	public override void OnInit()
	{
		_instance = (GameObject)GameObject.Instantiate( ResourceUtil.Load( Definition.Model ) );
		_instance.transform.SetParent( _entity.GameObject.transform, false );
		_instance.SetActive( true );

		AnimationState = new AnimationState();
		AnimationState.Entity = _entity;
		AnimationState.Instance = _instance;
		AnimationState.Animator = _instance.GetComponentInChildren< Animator >();
		AnimationState.MaterialController = _instance.GetComponentInChildren< MaterialStateAnimationController >();
		AnimationState.ParticleStateController = _instance.GetComponentInChildren< ParticleStateController >();

		TurretNode = new ModelNode( _entity, _instance.FindInChildren( "Turret" ) );
		SecondaryTurretNode = new ModelNode( _entity, _instance.FindInChildren( "SecondaryTurret" ) );
	}

	public Transform GetFireNode()
	{
		GameObject node = _instance.FindInChildren( "FireNode" );
		return node != null ? node.transform : _instance.transform;
	}

	public Transform GetSecondaryFireNode()
	{
		GameObject node = _instance.FindInChildren( "SecondaryFireNode" );
		return node != null ? node.transform : GetFireNode();
	}
}
