using UnityEngine;

/// <summary>
/// Hides the unit from enemy targeting until it is revealed, e.g. by firing.
/// </summary>
public class Camo : EntityPlugin< CamoDefinition >
{
	private bool _camoEnabled;

	public override void OnInit()
	{
		IsCamoEnabled = true;
	}

	public bool IsCamoEnabled
	{
		get { return _camoEnabled; }
		set
		{
			if( value != _camoEnabled )
			{
				_camoEnabled = value;
				Debug.Log( _entity + ( value ? " hides in camo" : " drops its camo" ) );
				if( _entity.Model != null )
				{
					_entity.Model.AnimationState.SetCamo( value, _entity.Side );
				}
			}
		}
	}
}
