using UnityEngine;

/// <summary>
/// The drops of a support card, placed around the point where the card was played, turned for
/// the side.
/// </summary>
public class Payload : EntityPlugin< PayloadDefinition >
{
	public FixedVector2 PayloadPoint;

	public override void OnInit()
	{
		PayloadPoint = _entity.Position2d;
	}

	public int NumPayloads
	{
		get { return Definition.PayloadTargets.Length; }
	}

	public FixedVector2 GetPayloadTarget( int index )
	{
		return PayloadPoint + Singleton<BattleManager>.Instance.CurrentGame.World.GetRotatedOffset( _entity.Side, Definition.PayloadTargets[index] );
	}

	public FixedVector2 GetPayloadTrigger( int index )
	{
		return PayloadPoint + Singleton<BattleManager>.Instance.CurrentGame.World.GetRotatedOffset( _entity.Side, Definition.PayloadTriggers[index] );
	}

	public void DeliveredPayload( int index )
	{
		Debug.Log( _entity + " delivers payload " + index + " at " + GetPayloadTarget( index ) );
	}
}
