/*
 * Searches a screen's responders in array order, where the first match wins: by action id to find
 * one, or by banner action to run one. It also adds the banner actions of responders that can be
 * triggered to the caller's list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The actions of a whole screen, which answer before those of the node that is selected inside
/// it.
/// </summary>
public class GUIControllerInputLayer : MonoBehaviour
{
	/// <summary>
	/// Earlier responders shadow later ones that answer the same action.
	/// </summary>
	public GUIActionCallback[] EventResponders = new GUIActionCallback[0];

	public GUIActionCallback GetActionCallback( string actionId )
	{
		foreach( GUIActionCallback responder in EventResponders )
		{
			if( responder.IsValidAction( actionId ) )
			{
				return responder;
			}
		}
		return null;
	}

	public bool TriggerBannerAction( UIControllerBanner.Actions action )
	{
		foreach( GUIActionCallback responder in EventResponders )
		{
			if( responder.CanBeTriggered && responder.BannerDisplay == action )
			{
				responder.Execute();
				return true;
			}
		}
		return false;
	}

	public void BuildBannerOptions( List<UIControllerBanner.Actions> actions )
	{
		foreach( GUIActionCallback responder in EventResponders )
		{
			// The caller's list may already hold actions, so each action is added at most once.
			if( responder.CanBeTriggered && !actions.Contains( responder.BannerDisplay ) )
			{
				actions.Add( responder.BannerDisplay );
			}
		}
	}
}
