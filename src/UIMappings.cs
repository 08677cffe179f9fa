using System;
using System.Collections.Generic;

/// <summary>
/// Binds the members of enums to handlers, so that a screen reaches them by name: labels (text
/// to show, which a text field may set), sprites (art paths, not shown here), states (one name out of a table per
/// member), values (numbers, which a slider may set), functions (buttons) and objects (entries of
/// lists). Each handler gets the enum member as an int.
/// </summary>
public class UIMappings : UIObjectInterface
{
	public static readonly string[] BooleanStates = { "Disabled", "Enabled" };

	private readonly Dictionary<string, Func<string>> _labels = new Dictionary<string, Func<string>>();
	private readonly Dictionary<string, Action<string>> _labelSetters = new Dictionary<string, Action<string>>();
	private readonly Dictionary<string, Func<string>> _states = new Dictionary<string, Func<string>>();
	private readonly Dictionary<string, Func<float>> _values = new Dictionary<string, Func<float>>();
	private readonly Dictionary<string, Action<float>> _valueSetters = new Dictionary<string, Action<float>>();
	private readonly Dictionary<string, Action> _functions = new Dictionary<string, Action>();
	private readonly Dictionary<string, Func<int, UIObjectInterface>> _objects = new Dictionary<string, Func<int, UIObjectInterface>>();

	protected void AddLabels( Type names, Func<int, string> getLabel, Action<int, string> setLabel = null )
	{
		foreach( int id in Enum.GetValues( names ) )
		{
			string name = Enum.GetName( names, id );
			_labels[name] = () => getLabel( id );
			if( setLabel != null )
			{
				_labelSetters[name] = text => setLabel( id, text );
			}
		}
	}

	/// <summary>
	/// The art is not here, so no screen reads a sprite.
	/// </summary>
	protected void AddSprites( Type names, Func<int, string> getSprite )
	{
	}

	/// <summary>
	/// stateNames[i] lists the states that member i may show, or stateNames[0] serves them all.
	/// </summary>
	protected void AddStates( Type names, string[][] stateNames, Func<int, string> getState )
	{
		foreach( int id in Enum.GetValues( names ) )
		{
			_states[Enum.GetName( names, id )] = () => getState( id );
		}
	}

	protected void AddValues( Type names, Func<int, float> getValue, Action<int, float> setValue = null )
	{
		foreach( int id in Enum.GetValues( names ) )
		{
			string name = Enum.GetName( names, id );
			_values[name] = () => getValue( id );
			if( setValue != null )
			{
				_valueSetters[name] = value => setValue( id, value );
			}
		}
	}

	protected void AddFunctions( Type names, Action<int> execute )
	{
		foreach( int id in Enum.GetValues( names ) )
		{
			_functions[Enum.GetName( names, id )] = () => execute( id );
		}
	}

	protected void AddObjects( Type names, Func<int, int, UIObjectInterface> getObject )
	{
		foreach( int id in Enum.GetValues( names ) )
		{
			_objects[Enum.GetName( names, id )] = index => getObject( id, index );
		}
	}

	/// <summary>
	/// BooleanStates for every member of T.
	/// </summary>
	protected string[][] GetBooleanStateTable<T>()
	{
		string[][] table = new string[Enum.GetValues( typeof( T ) ).Length][];
		for( int i = 0; i < table.Length; i++ )
		{
			table[i] = BooleanStates;
		}
		return table;
	}

	public void RegisterMappings( string category )
	{
		UIVariableMappingManager.RegisterInterfaceMapping( category, this );
	}

	public string GetLabel( string name ) { return _labels[name](); }
	public void SetLabel( string name, string text ) { _labelSetters[name]( text ); }
	public string GetState( string name ) { return _states[name](); }
	public float GetValue( string name ) { return _values[name](); }
	public void SetValue( string name, float value ) { _valueSetters[name]( value ); }
	public void ExecuteFunction( string name ) { _functions[name](); }
	public UIObjectInterface GetObject( string name, int index ) { return _objects[name]( index ); }

	public IEnumerable<string> LabelNames { get { return _labels.Keys; } }
	public IEnumerable<string> ValueNames { get { return _values.Keys; } }
	public IEnumerable<string> StateNames { get { return _states.Keys; } }
}
