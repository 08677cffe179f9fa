/// <summary>
/// A call that TimedEventManager makes later, with the values given when it was added.
/// </summary>
public delegate void TimedEventCallback( object value1, object value2, object value3, object value4 );
