using UnityEngine;

/// <summary>
/// A UI object bound to an entry of a list: the entry's index.
/// </summary>
public class UIVariableObject : MonoBehaviour
{
	public int VariableIndex;
}
