/*
 * Turns a uGUI Selectable into a node driven by controller and pointer input. Clicks and
 * controller button presses become action ids, which are looked up first on the enclosing input
 * layer and then on the node's own EventResponders. A held button repeats its action on a schedule
 * that speeds up over time. The directional Find overrides skip inactive neighbours, jump to an
 * active InstanceNode, and when moving vertically pick the row entry nearest in x to
 * NavigatingFrom. Inside a ScrollRect, SetupVisabilityMovement computes a content offset that
 * UpdateVisabilityMovement then eases toward over kMoveTime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class GUIControllerNode : Selectable, ISubmitHandler, IPointerClickHandler, IButtonPressedHandler
{
	private GUIControllerNode _instanceNode;
	/// <summary>
	/// When true, pointer down selects the node through the base Selectable and a click is not run
	/// as the "Click" action; when false, pointer down is ignored and a click runs "Click".
	/// </summary>
	public bool HandleClickAsSelect;

    /// <summary>
    /// Nearest input layer on this object or a parent, found once on first enable; its callbacks
    /// take precedence over EventResponders for the same action or banner.
    /// </summary>
    private GUIControllerInputLayer _inputLayer;
    private GUIActionCallback _lastRepeatableAction;
    private System.DateTime _lastRepeatInitialTime;
	/// <summary>
	/// Button that started the current repeat chain; set to None for pointer clicks, so a
	/// controller Held event never repeats a click.
	/// </summary>
	private DrControllerEventData.Button _lastRepeatAction;
    /// <summary>
    /// Wall-clock time after which a Held event may fire the repeatable action again; only
    /// SetupTrigger moves it.
    /// </summary>
    private System.DateTime _nextButtonActionTime;

	private ScrollRect _scrollRect;

	/// <summary>
	/// Content anchored positions that UpdateVisabilityMovement lerps between while _moving is set,
	/// with _moveTime counting up to kMoveTime.
	/// </summary>
	private Vector2 _targetAnchorPosition;
	private Vector2 _initialAnchorPosition;

	private bool _moving;
	private float _moveTime;

	private const float kMoveTime = 0.3f;

    //
    // Static
    //

	private static Vector3[] corners = new Vector3[4];

	/// <summary>
	/// When set, vertical navigation uses this node's x position to choose among entries in the
	/// target row.
	/// </summary>
	public static GUIControllerNode NavigatingFrom = null;
	public static GUIControllerNode HighlightedObject = null;
	public static GUIControllerNode PressedObject = null;

	/// <summary>
	/// Nodes whose directional search is in progress, shared across all nodes and directions.
	/// </summary>
	private static List<Selectable> SearchList = new List<Selectable>();

	protected override void OnDisable()
	{
		// Clears every shared reference to this node, so neither the event system nor the static
		// fields keep a disabled object; "Deselected" runs while the node is still the selection.
		GameObject selected = DrEventSystem.Instance == null ? null : DrEventSystem.Instance.currentSelectedGameObject;
		if (selected == gameObject)
		{
			ExecuteEvent("Deselected");
			DrEventSystem.Instance.SetSelectedGameObject(null);
		}
		if (HighlightedObject == this)
		{
			OnLeave();
			HighlightedObject = null;
		}
		if (PressedObject == this)
		{
			SetPressedObject(null);
		}

		base.OnDisable();
	}

	public override void OnDeselect(BaseEventData eventData)
	{
		if (SelectedNode != null)
		{
			SelectedNode.SetActive(false);
		}
		ExecuteEvent("Deselected");

		base.OnDeselect(eventData);
	}

	public override void OnSelect(BaseEventData eventData)
	{
		if (SelectedNode != null)
		{
			SelectedNode.SetActive(true);
		}
		if (HighlightWhenSelected == false && HighlightedObject == this)
		{
			// Already the selected object, so SetHighlightedObject would skip OnLeave.
			OnLeave();
			SetHighlightedObject(null);
		}
		base.OnSelect(eventData);
		
		ExecuteEvent("Selected");
	}
	
	public GameObject VisabilityNode;
	public GameObject SelectedNode;
	public GameObject HighlightNode;

	public bool HighlightWhenSelected;
    public GUIActionCallback[] EventResponders;

	public void OnHover()
	{
		// The highlight shows only when the platform enables UI highlighting, but OnLeave hides it
		// in every case.
		if (HighlightNode != null && DrPlatform.IsUIHighlightEnabled)
		{
			HighlightNode.SetActive(true);
		}
	}
	public void OnLeave()
	{
		if (HighlightNode != null)
		{
			HighlightNode.SetActive(false);
		}
    }

    private bool _objectsSetup;

    public override void OnPointerDown(PointerEventData eventData)
    {
        // The base handler is what selects the node on press, so skipping it means a press does
        // not select.
        if (HandleClickAsSelect)
        {
            base.OnPointerDown(eventData);
        }
    }

    /// <summary>
    /// Visual state comes from SelectedNode and HighlightNode, so the base color and sprite
    /// transitions are turned off.
    /// </summary>
    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        // Suppress selection color change
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // If we handle clicks as selection, don't technically do the click
        if (HandleClickAsSelect == false)
        {
            // Storing the responder and the start time lets SetupTrigger schedule repeats the same
            // way as a controller Down press.
            _lastRepeatableAction = ExecuteEvent("Click");

            _lastRepeatInitialTime = System.DateTime.Now;
            _lastRepeatAction = DrControllerEventData.Button.None;
            SetupTrigger();
        }
    }

    public void OnSubmit(BaseEventData eventData)
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The lookups run once per component, so reparenting the node later keeps the old input
        // layer and scroll rect.
        if (_objectsSetup == false)
        {
            _objectsSetup = true;
            _inputLayer = GameObjectExtensions.FindInObjectOrParents<GUIControllerInputLayer>(gameObject);
            _scrollRect = GameObjectExtensions.FindInObjectOrParents<ScrollRect>(gameObject);
        }
    }

    /// <summary>
    /// Example with RepeatDelay 0.5, RepeatBlendTime 1, RepeatMax 0.3, RepeatMin 0.1: a press at t
    /// schedules t+0.5. The repeat at 0.5 s gives blend 0, so the next interval is 0.3 s. At 1.0 s
    /// blend is 0.5, so the interval is 0.2. With RepeatBlendTime 0, blend stays 1 and RepeatMin is
    /// used at once.
    /// </summary>
    private void SetupTrigger()
    {
        if (_lastRepeatableAction != null && _lastRepeatableAction.Repeat == true && _lastRepeatableAction.CanBeTriggered)
        {
            float repeatTime = (float)(System.DateTime.Now - _lastRepeatInitialTime).TotalSeconds;
            if (repeatTime < _lastRepeatableAction.RepeatDelay)
            {
                _nextButtonActionTime = _lastRepeatInitialTime + System.TimeSpan.FromSeconds(_lastRepeatableAction.RepeatDelay);
            }
            else
            {
                float blend = 1f;
                if (_lastRepeatableAction.RepeatBlendTime > 0f)
                {
                    blend = (repeatTime - _lastRepeatableAction.RepeatDelay) / _lastRepeatableAction.RepeatBlendTime;
                    Mathf.Clamp01(blend);
                }
                // Adding to the previous scheduled time, not to now, keeps repeats from drifting
                // with frame timing. An earlier press's schedule restarts from this press.
                if (_nextButtonActionTime < _lastRepeatInitialTime)
                {
                    _nextButtonActionTime = _lastRepeatInitialTime;
                }
                _nextButtonActionTime += System.TimeSpan.FromSeconds(Mathf.Lerp(_lastRepeatableAction.RepeatMax, _lastRepeatableAction.RepeatMin, blend));
            }
        }
    }

    private bool CanRepeatTrigger()
    {
        // Returns true at most once per scheduled time, because a true result immediately
        // reschedules the next repeat.
        bool repeatRes = false;
        if (_lastRepeatableAction != null && _lastRepeatableAction.Repeat == true && _lastRepeatableAction.CanBeTriggered && System.DateTime.Now > _nextButtonActionTime)
        {
            repeatRes = true;
            SetupTrigger();
        }

        return repeatRes;
    }

	public void OnControllerPressed(DrControllerEventData eventData)
	{
		// Down runs the action and starts a new repeat chain; Held runs it again only for the same
		// button and only once the schedule allows.
		if (eventData.State == DrControllerEventData.ButtonState.Down)
		{
			_lastRepeatableAction = ExecuteEvent(eventData.Action.ToString());
				
			_lastRepeatInitialTime = System.DateTime.Now;
			_lastRepeatAction = eventData.Action;
            SetupTrigger();
        }
		else if (eventData.State == DrControllerEventData.ButtonState.Held && _lastRepeatAction == eventData.Action && CanRepeatTrigger())
		{
			ExecuteEvent(eventData.Action.ToString());
		}
	}

    public bool TriggerBannerAction(UIControllerBanner.Actions action)
    {
        bool executed = false;
        // The input layer gets the first chance. Only if it handles nothing does the first
        // triggerable responder with a matching banner action run, and at most one responder runs.
        if (_inputLayer != null)
        {
        	executed = _inputLayer.TriggerBannerAction(action);
        }
        if (EventResponders != null && executed == false)
        {
            for (int i = 0; i < EventResponders.Length; ++i)
            {
                if (EventResponders[i].CanBeTriggered && EventResponders[i].BannerDisplay == action)
                {
                    EventResponders[i].Execute();
                    executed = true;
                    break;
                }
            }
        }
        return executed;
    }

    private GUIActionCallback GetActionCallback(string actionId)
    {
        // The first responder that accepts the id wins, so array order sets priority.
        if (EventResponders != null)
        {
            for (int i = 0; i < EventResponders.Length; ++i)
            {
                if (EventResponders[i].IsValidAction(actionId))
                {
                    return EventResponders[i];
                }
            }
        }

        return null;
    }

    private GUIActionCallback ExecuteEvent(string actionId)
    {
        // The interaction is reported before the lookup, so it is sent even when no responder
        // handles the id.
        DeltaDNASystem.UiInteractionEvent.Send(gameObject, actionId);

        GUIActionCallback responder = null;
        // The returned responder is what the repeat logic stores; null means no repeats can
        // follow.
        if (_inputLayer != null)
        {
            responder = _inputLayer.GetActionCallback(actionId);
        }
        if (responder == null)
        {
            responder = GetActionCallback(actionId);
        }

        if (responder != null)
        {
            responder.Execute();
        }

        return responder;
    }

    /// <summary>
    /// SearchList is a static guard shared by every node and every direction. Neighbour lookups
    /// can call back into this override through other nodes, and a node already in the list returns
    /// null, so a ring of inactive links cannot recurse forever. Every path that adds this node
    /// must remove it again before returning.
    /// </summary>
    public override Selectable FindSelectableOnLeft()
    {
        if (SearchList.Contains(this))
        {
            return null;
        }
        SearchList.Add(this);

		Selectable sel = base.FindSelectableOnLeft();

		int breakout = 0;
		while (sel != null && sel.isActiveAndEnabled == false)
		{
			GUIControllerNode node = sel as GUIControllerNode;
			if (node != null && node.InstanceNode != null && node.InstanceNode.isActiveAndEnabled == true)
			{
				sel = node.InstanceNode;
			}
			else
			{
				// This call goes back through the overrides, guarded by SearchList; reaching this
				// node again means there is nothing active to the left.
				sel = sel.FindSelectableOnLeft();
				if (sel == this)
				{
					sel = null;
				}
                breakout++;
                if (breakout >= 300)
                    sel = null;
            }
		}

        SearchList.Remove(this);

        return sel;
    }

    public override Selectable FindSelectableOnRight()
    {
        if (SearchList.Contains(this))
        {
            return null;
        }
        SearchList.Add(this);

        // Same walk as FindSelectableOnLeft, in the mirrored direction.
        Selectable sel = base.FindSelectableOnRight();
		
		int breakout = 0;
		while (sel != null && sel.isActiveAndEnabled == false)
		{
			GUIControllerNode node = sel as GUIControllerNode;
			if (node != null && node.InstanceNode != null && node.InstanceNode.isActiveAndEnabled == true)
			{
				sel = node.InstanceNode;
			}
			else
			{
				sel = sel.FindSelectableOnRight();
				if (sel == this)
				{
					sel = null;
				}
                breakout++;
                if (breakout >= 300)
                    sel = null;
            }
		}

        SearchList.Remove(this);

        return sel;
    }

    public override Selectable FindSelectableOnUp()
    {
        if (SearchList.Contains(this))
        {
            return null;
        }

        SearchList.Add(this);

		Selectable sel = base.FindSelectableOnUp();

        int breakout = 0;

        while (sel != null && sel.isActiveAndEnabled == false)
        {
			GUIControllerNode node = sel as GUIControllerNode;
			if (node != null && node.InstanceNode != null && node.InstanceNode.isActiveAndEnabled == true)
			{
				sel = node.InstanceNode;

				if (NavigatingFrom != null)
				{
					// Clearing the guard lets the row scans below call through nodes already being
					// searched, this one included; the Remove at the end then finds nothing to
					// remove.
					SearchList.Clear();

					// Picks the row entry with the smallest x distance to NavigatingFrom. Example:
					// NavigatingFrom at x 100 and entries at 0, 120 and 240 give 120. Ties keep
					// the earlier candidate, starting with sel.
					float x = NavigatingFrom.transform.position.x;
					Selectable closest = sel;
					float closestX = closest.transform.position.x - x;

					// Find left mosts
					Selectable left = sel.FindSelectableOnLeft();
					while (left != null && left != sel)
					{
						float testX = left.transform.position.x - x;

						if (Mathf.Abs(testX) < Mathf.Abs(closestX))
						{
							closestX = testX;
							closest = left;
						}

						left = left.FindSelectableOnLeft();
					}

					// Find right most
					Selectable right = sel.FindSelectableOnRight();
					while (right != null && right != sel)
					{
						float testX = right.transform.position.x - x;

						if (Mathf.Abs(testX) < Mathf.Abs(closestX))
						{
							closestX = testX;
							closest = right;
						}

						right = right.FindSelectableOnRight();
					}

					// Find downs!
					Selectable currentN = closest.FindSelectableOnDown();
					while (
						currentN != null && 
						currentN != NavigatingFrom && currentN != sel)
					{
						Selectable next = currentN.FindSelectableOnDown();
						if (next == NavigatingFrom)
						{
							closest = currentN;
							break;
						}

						currentN = next;
					}

					sel = closest;
				}
			}
			else
			{
				// Reaching this node again means there is nothing active above.
				sel = sel.FindSelectableOnUp();
				if (sel == this)
				{
					sel = null;
				}
				else if (sel != null && sel.isActiveAndEnabled == false)
				{
					// The step up landed on another inactive node, so the search sidesteps to its
					// right neighbour (or its left one if there is none) and keeps going. Only
					// these sidesteps count toward the 300 limit.
					Selectable next = sel.FindSelectableOnRight();
					if (next == null)
					{
						next = sel.FindSelectableOnLeft();
					}
					if (next != null)
					{
						sel = next;
					}

					breakout++;
					if (breakout >= 300)
						sel = null;
				}
			}
		}

		if (sel != null)
		{
			// An entry inside a dynamic spawner may be redirected to the leftmost spawner sibling.
			sel = GetMostLeftElementInDynamicSpawner(sel);
		}

		SearchList.Remove(this);

		return sel;
    }

    public override Selectable FindSelectableOnDown()
    {
        if (SearchList.Contains(this))
        {
            return null;
        }

        SearchList.Add(this);

		Selectable sel = base.FindSelectableOnDown();
        int breakout = 0;

        while (sel != null && sel.isActiveAndEnabled == false)
        {
            GUIControllerNode node = sel as GUIControllerNode;
            if (node != null && node.InstanceNode != null && node.InstanceNode.isActiveAndEnabled == true)
            {
                sel = node.InstanceNode;

                // Same row alignment as FindSelectableOnUp, without the downward column walk.
                if (NavigatingFrom != null)
                {
                    SearchList.Clear();

                    float x = NavigatingFrom.transform.position.x;
                    Selectable closest = sel;
                    float closestX = closest.transform.position.x - x;

                    // Find left mosts
                    Selectable left = sel.FindSelectableOnLeft();
                    while (left != null && left != sel)
                    {
                        float testX = left.transform.position.x - x;

                        if (Mathf.Abs(testX) < Mathf.Abs(closestX))
                        {
                            closestX = testX;
                            closest = left;
                        }

                        left = left.FindSelectableOnLeft();
                    }

                    // Find right most
                    Selectable right = sel.FindSelectableOnRight();
                    while (right != null && right != sel)
                    {
                        float testX = right.transform.position.x - x;

                        if (Mathf.Abs(testX) < Mathf.Abs(closestX))
                        {
                            closestX = testX;
                            closest = right;
                        }

                        right = right.FindSelectableOnRight();
                    }

                    sel = closest;
                }
            }
            else
            {
                // Mirrors the upward step, including the sidestep when the result is another
                // inactive node.
                sel = sel.FindSelectableOnDown();
                if (sel == this)
                {
                    sel = null;
                }
				else if (sel != null && sel.isActiveAndEnabled == false)
				{
					Selectable next = sel.FindSelectableOnRight();
					if (next == null)
					{
						next = sel.FindSelectableOnLeft();
					}
					if (next != null)
					{
						sel = next;
					}

					breakout++;
					if (breakout >= 300)
						sel = null;
				}
			}
		}

		if (sel != null)
		{
			sel = GetMostLeftElementInDynamicSpawner(sel);
		}

		SearchList.Remove(this);

		return sel;
    }

	/// <summary>
	/// Expects node to have a parent. It redirects only when node's parent holds a
	/// GUIDynamicSpawner, and this node's parent either has no spawner or has a count binding that
	/// reads 0.
	/// </summary>
	private Selectable GetMostLeftElementInDynamicSpawner(Selectable node)
	{
		Selectable result = node;
		if (node.transform.parent.GetComponent<GUIDynamicSpawner>() != null)
		{
			var spawner = transform.parent.GetComponent<GUIDynamicSpawner>();
			var counter = (spawner != null ? spawner.countBinding : null);

			if (spawner == null || (counter != null && counter.GetValue() == 0))
			{
				var another = node.FindSelectableOnLeft();
				while (another != null && another != node)
				{
					// Stops at the first left neighbour whose parent has no spawner, so result is
					// the leftmost of the consecutive spawner children.
					if (another.transform.parent.GetComponent<GUIDynamicSpawner>() == false)
						break;

					result = another;
					another = another.FindSelectableOnLeft();
				}
			}
		}

		return result;
	}

	public GUIControllerNode InstanceNode
	{
		get { return _instanceNode; }
		set { _instanceNode = value; }
	}

    public void BuildBannerOptions(List<UIControllerBanner.Actions> actions)
    {
        if (_inputLayer != null)
        {
            // The input layer's options are added first; responders then append only banner
            // actions not already present, so the list never gains duplicates from them.
            _inputLayer.BuildBannerOptions(actions);
        }
        if (EventResponders != null)
        {
            for (int i = 0; i < EventResponders.Length; ++i)
            {
                if (EventResponders[i].CanBeTriggered && actions.Contains(EventResponders[i].BannerDisplay) == false)
                {
                    actions.Add(EventResponders[i].BannerDisplay);
                }
            }
        }
    }

    private Rect GetRelativeRect(RectTransform rect)
    {
        // Requires _scrollRect to be set. It maps the world corners into the scroll rect's local
        // space and returns their axis-aligned bounds, so a rotated or scaled child still yields a
        // box in the viewport's own coordinates.
        rect.GetWorldCorners(corners);

        for (int i = 0; i < 4; i++)
        {
            corners[i] = _scrollRect.transform.InverseTransformPoint(corners[i]);
        }

        Vector2 min = corners[0];
        Vector2 max = corners[0];

        for (int j = 0; j < 4; j++)
        {
            min.x = Mathf.Min(min.x, corners[j].x);
            min.y = Mathf.Min(min.y, corners[j].y);
            max.x = Mathf.Max(max.x, corners[j].x);
            max.y = Mathf.Max(max.y, corners[j].y);
        }

        return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
    }

    /// <param name="verticalCentre">Will make the move target so that the visability node is centred vertically in the scroll rect if possible (i.e. has content to scroll with)</param>
	public void SetupVisabilityMovement(bool verticalCentre = true)
	{
		if (_scrollRect != null)
		{
			RectTransform scrollTransform = _scrollRect.GetComponent<RectTransform>();
			RectTransform visTransform = (VisabilityNode != null) ? VisabilityNode.GetComponent<RectTransform>() : GetComponent<RectTransform>();
			RectTransform content = _scrollRect.content;

			Rect visRect = GetRelativeRect(visTransform);
			Rect scrollRect = scrollTransform.rect;

			Rect contentRect = content.rect;
			// Offset of the item's centre from the viewport centre, in viewport space; its sign
			// tells which way the item lies.
			Vector2 contentScrollRelative = visRect.center - scrollRect.center;

			// Both start at the current position, so an axis that needs no move keeps its value
			// and the lerp leaves it alone.
			_initialAnchorPosition = content.anchoredPosition;
			_targetAnchorPosition = content.anchoredPosition;

			if (_scrollRect.vertical)
			{
				// Always try to centre the node if we can
				if (verticalCentre && contentRect.height > scrollRect.height && contentScrollRelative.y != 0)
				{
					_moving = true;
					_moveTime = 0;

					// Example: an item centred 80 units above the viewport centre lowers the
					// target y by 80. The clamp keeps the content from scrolling past its ends.
					_targetAnchorPosition.y = Mathf.Clamp(_targetAnchorPosition.y - contentScrollRelative.y, -content.rect.max.y, -content.rect.min.y - scrollRect.height);
				}

				// If not centred, then nudge into view if needed
				else if (contentScrollRelative.y > 0 && scrollRect.Contains(visRect.max) == false)
				{
					// The move equals the gap between the item's top and the viewport's top, which
					// just brings that edge back into view.
					float distY = Mathf.Abs(visRect.max.y - scrollRect.max.y);

					_moving = true;
					_moveTime = 0;

					_targetAnchorPosition.y -= distY;
				}
				else if (contentScrollRelative.y < 0 && scrollRect.Contains(visRect.min) == false)
				{
					float distY = Mathf.Abs(visRect.min.y - scrollRect.min.y);

					_moving = true;
					_moveTime = 0;

					_targetAnchorPosition.y += distY;
				}
			}

			if (_scrollRect.horizontal)
			{
				// Horizontal scrolling only nudges the item into view and never centres it.
				if (contentScrollRelative.x > 0 && scrollRect.Contains(visRect.max) == false)
				{
					float distX = Mathf.Abs(visRect.max.x - scrollRect.max.x);

					_moving = true;
					_moveTime = 0;

					_targetAnchorPosition.x -= distX;
				}
				else if (contentScrollRelative.x < 0 && scrollRect.Contains(visRect.min) == false)
				{
					float distX = Mathf.Abs(visRect.min.x - scrollRect.min.x);

					_moving = true;
					_moveTime = 0;

					_targetAnchorPosition.x += distX;
				}
			}
		}
	}

	public void UpdateVisabilityMovement(float elapsedTime)
	{
		if (_moving && _scrollRect != null)
		{
			// Example: with 0.1 s per call, the fraction goes 1/3, 2/3 and then 1, reaching the
			// target after three calls.
			_moveTime += elapsedTime;
			_moveTime = Mathf.Clamp(_moveTime, 0, kMoveTime);

			RectTransform content = _scrollRect.content;
			content.anchoredPosition = Vector2.Lerp(_initialAnchorPosition, _targetAnchorPosition, _moveTime / kMoveTime);

			// The clamp makes this exact equality reachable, so the movement stops on the target.
			if (_moveTime == kMoveTime)
			{
				_moving = false;
			}
		}
	}

	#region Static Implementations

	public static void SetPressedObject(GUIControllerNode node)
	{
		// Setting the current node again is a no-op; otherwise "Unpressed" runs on the old node
		// before "Pressed" runs on the new one.
		if (node != PressedObject)
		{
			GameObject selected = DrEventSystem.Instance == null ? null : DrEventSystem.Instance.currentSelectedGameObject;
			if (PressedObject != null)
			{
				PressedObject.ExecuteEvent("Unpressed");
			}
			
			PressedObject = node;

			if (PressedObject != null)
			{
				PressedObject.ExecuteEvent("Pressed");
			}
		}
	}
	
	public static void SetHighlightedObject(GUIControllerNode node)
	{
		if (node != HighlightedObject)
		{
			GameObject selected = DrEventSystem.Instance == null ? null : DrEventSystem.Instance.currentSelectedGameObject;
			if (HighlightedObject != null)
			{
				// The selected node, unless it has HighlightWhenSelected, was never shown as
				// highlighted, so OnLeave is skipped for it.
				if (HighlightedObject.HighlightWhenSelected || HighlightedObject.gameObject != selected)
				{
					HighlightedObject.OnLeave();
				}
			}
			
			// The selected node can't become highlighted unless HighlightWhenSelected is set; in
			// that case the highlight is cleared to null.
			if (node != null && (node.HighlightWhenSelected || node.gameObject != selected))
			{
				HighlightedObject = node;
			}
			else
			{
				HighlightedObject = null;
			}
			
			if (HighlightedObject != null)
			{
				HighlightedObject.OnHover();
			}
		}
	}

	#endregion
}
