using UnityEngine;

/// <summary>
/// Health runs from MaxHealth down to zero, where the entity dies. Each level above 1 adds
/// HealthPerLevel.
/// </summary>
public class Health : EntityPlugin< HealthDefinition >
{
	private FixedFloat _maxHealth;
	private FixedFloat _currentHealth;

	public override void OnInit()
	{
		_maxHealth = Definition.Health + Definition.HealthPerLevel * FixedFloat.FromIntValue( System.Math.Max( _entity.Level - 1, 0 ) );
		_currentHealth = _maxHealth;
	}

	/// <summary>
	/// Health, full and current, times the multiplier.
	/// </summary>
	public void Scale( FixedFloat multiplier )
	{
		_maxHealth *= multiplier;
		_currentHealth *= multiplier;
	}

	public FixedFloat MaxHealth
	{
		get { return _maxHealth; }
	}

	public FixedFloat CurrentHealth
	{
		get { return _currentHealth; }
	}

	public void TakeDamage( FixedFloat amount )
	{
		if( amount > FixedFloat.Zero && _currentHealth > FixedFloat.Zero )
		{
			_currentHealth = FixedFloat.Max( _currentHealth - amount, FixedFloat.Zero );
			if( _entity.Model != null )
			{
				_entity.Model.AnimationState.Hit();
			}
		}
	}
}
