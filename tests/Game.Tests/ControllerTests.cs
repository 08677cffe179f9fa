/*
 * Builds a small controller UI in code and drives it through the event system. The UI is a hub
 * holding a scroll view whose content carries four nodes. The test checks that moving selection
 * passes over a switched-off node, how held buttons repeat, that a click runs a node's function,
 * and that the content scrolls a selected node into view. It also checks how highlight and pressed
 * state end when a node is selected or switched off. The player, crate and analytics setup give
 * the click a crate to collect and make UI actions appear in the log.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControllerTests
{
	static GUIControllerNode Node(string name, Transform parent, float x, float y, params GUIActionCallback[] responders)
	{
		// Each node is given a 20 × 20 rect around its local position under the given parent.
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent, false);
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		gameObject.AddComponent<RectTransform>().rect = Rect.MinMaxRect(-10, -10, 10, 10);
		GUIControllerNode node = gameObject.AddComponent<GUIControllerNode>();
		node.EventResponders = responders;
		return node;
	}

	static int Count(string log, string text)
	{
		// Splitting on the text gives one more piece than the number of times it occurs, so an
		// empty log counts 0.
		return log.Split(text).Length - 1;
	}

	[Fact]
	public void NavigationSkipsInactiveNodesRepeatsAHeldButtonAndScrollsIntoView()
	{
		Player player = TestGame.LoadPlayer("controller-" + System.Guid.NewGuid().ToString("N"));
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		// This update gives the player's free reward the one crate that the click later collects.
		Singleton<CrateManager>.Instance.Update();

		GameObject hub = new GameObject("Hub");
		hub.AddComponent<GUIGroup>();
		GameObject scroll = new GameObject("Scroll");
		scroll.transform.SetParent(hub.transform, false);
		// The view spans y from 0 to -100, and the content is 300 tall, so Far at y = -250 starts
		// below the view.
		scroll.AddComponent<RectTransform>().rect = Rect.MinMaxRect(0, -100, 100, 0);
		GameObject content = new GameObject("Content");
		content.transform.SetParent(scroll.transform, false);
		RectTransform contentRect = content.AddComponent<RectTransform>();
		contentRect.rect = Rect.MinMaxRect(0, -300, 100, 0);
		scroll.AddComponent<ScrollRect>().content = contentRect;

		// The node waits 0.1 s before repeating, then repeats every 0.05 s.
		GUIActionCallback repeat = new GUIActionCallback { ActionId = "Submit", Repeat = true, RepeatDelay = 0.1f, RepeatMin = 0.05f, RepeatMax = 0.05f };
		GUIActionCallback click = new GUIActionCallback { ActionId = "Click", Function = "FreeCrate.Collect" };
		GUIControllerNode a = Node("A", content.transform, 20, -20, repeat);
		GUIControllerNode b = Node("B", content.transform, 50, -20);
		GUIControllerNode c = Node("C", content.transform, 80, -20, click);
		GUIControllerNode far = Node("Far", content.transform, 80, -250);
		a.selectOnRight = b;
		b.selectOnRight = c;
		c.selectOnDown = far;
		// With B switched off, Right from A passes over it and selects C.
		b.gameObject.SetActive(false);

		DrEventSystem events = DrEventSystem.Instance;
		events.SetSelectedGameObject(a.gameObject);
		events.SendButton(DrControllerEventData.Button.Right, DrControllerEventData.ButtonState.Down);
		Assert.Same(c.gameObject, events.currentSelectedGameObject);

		// A held button repeats after its delay, and each action is reported.
		events.SetSelectedGameObject(a.gameObject);
		string log = Log.During(() =>
		{
			events.SendButton(DrControllerEventData.Button.Submit, DrControllerEventData.ButtonState.Down);
			events.SendButton(DrControllerEventData.Button.Submit, DrControllerEventData.ButtonState.Held);
		});
		// A press followed at once by Held gives one Submit, because the repeat waits for its 0.1
		// s delay.
		Assert.Equal(1, Count(log, "UIAction=Submit"));
		Assert.Contains("UIType=Hub", log);
		// After 150 ms the delay has passed, so the next Held repeats once.
		Thread.Sleep(150);
		log = Log.During(() => events.SendButton(DrControllerEventData.Button.Submit, DrControllerEventData.ButtonState.Held));
		Assert.Equal(1, Count(log, "UIAction=Submit"));

		// A click runs the node's function.
		Assert.Equal(1, player.CrateData.FreeReward.NumberOfCrates);
		// The click runs FreeCrate.Collect, which takes the free crates from 1 to 0.
		c.OnPointerClick(new PointerEventData());
		Assert.Equal(0, player.CrateData.FreeReward.NumberOfCrates);

		// Moving down to a node below the view scrolls the content until it shows.
		events.SetSelectedGameObject(c.gameObject);
		events.SendButton(DrControllerEventData.Button.Down, DrControllerEventData.ButtonState.Down);
		Assert.Same(far.gameObject, events.currentSelectedGameObject);
		// Ten 0.05 s updates move the content up by 200, which brings Far's rect from -260..-240
		// to -60..-40, inside the view.
		for (int frame = 0; frame < 10; frame++)
		{
			events.Update(0.05f);
		}
		Assert.Equal(200f, contentRect.anchoredPosition.y);

		// With no repeat delay, a held button still waits its repeat time after the press.
		far.EventResponders = new[] { new GUIActionCallback { ActionId = "Submit", Repeat = true, RepeatMin = 0.05f, RepeatMax = 0.05f } };
		log = Log.During(() =>
		{
			events.SendButton(DrControllerEventData.Button.Submit, DrControllerEventData.ButtonState.Down);
			events.SendButton(DrControllerEventData.Button.Submit, DrControllerEventData.ButtonState.Held);
		});
		// Even without a repeat delay, a press and an immediate Held give one Submit.
		Assert.Equal(1, Count(log, "UIAction=Submit"));

		// A hovered node that doesn't highlight when selected loses the highlight once selected.
		a.HighlightNode = new GameObject("Glow");
		// Hovering turns on the node's highlight object, and selecting that node turns it off
		// again.
		GUIControllerNode.SetHighlightedObject(a);
		Assert.True(a.HighlightNode.activeSelf);
		events.SetSelectedGameObject(a.gameObject);
		Assert.False(a.HighlightNode.activeSelf);

		// A highlighted and pressed node lets go of both once it is switched off.
		GUIControllerNode.SetHighlightedObject(c);
		GUIControllerNode.SetPressedObject(c);
		// Switching C off clears both the highlighted and the pressed node and logs an Unpressed
		// action.
		log = Log.During(() => c.gameObject.SetActive(false));
		Assert.Null(GUIControllerNode.HighlightedObject);
		Assert.Null(GUIControllerNode.PressedObject);
		Assert.Contains("UIAction=Unpressed", log);
		Object.Destroy(hub);
	}
}
