/*
 * Keeps one deploy text object under the world HUD and places it on screen over a world position.
 * The static fields are reassigned by every constructor call.
 */
using UnityEngine;

public class SpawnerDisplayTextUpdater
{
	private static Object _resource;
	private static GameObject _worldUI;
	private static Camera _uiCamera;

	private bool _visible = false;
	private GameObject _displayInstance;

	public SpawnerDisplayTextUpdater()
	{
		_worldUI = GameObject.Find("WorldUI/HudText");
		_resource = ResourceUtil.Load("UI/HudTextDeploy");
		GameObject uiCamera = GameObject.Find("UICamera");

		if (uiCamera != null)
		{
			_uiCamera = uiCamera.GetComponent<Camera>();
		}

		if (_resource != null)
		{
			_displayInstance = (GameObject)GameObject.Instantiate(_resource);
			_displayInstance.transform.SetParent(_worldUI.transform, false);
			_displayInstance.SetActive(false);
		}

		SetVisible(false);
	}

	public void UpdateDisplayPosition(FixedVector3 worldDisplayPosition)
	{
		if (_uiCamera != null)
		{
			if (Singleton<BattleEnvironmentManager>.Instance.BattleCamera)
			{
				// The position goes through the battle camera's viewport space into the UI
				// camera's world space.
				Vector3 screenOffset = Singleton<BattleEnvironmentManager>.Instance.BattleCamera.WorldToViewportPoint(worldDisplayPosition);

				if (_displayInstance != null)
				{
					_displayInstance.transform.position = _uiCamera.ViewportToWorldPoint(screenOffset);

					Vector3 localPos = _displayInstance.transform.localPosition;
					// Local x and y are floored to whole units and z set to zero, so a local
					// position of (12.7, -3.2) becomes (12, -4).
					localPos.x = Mathf.FloorToInt(localPos.x);
					localPos.y = Mathf.FloorToInt(localPos.y);
					localPos.z = 0;
					_displayInstance.transform.localPosition = localPos;
				}
			}
		}
	}

	public void SetVisible(bool visible)
	{
		// Only a change of visibility touches the object.
		if (visible != _visible)
		{
			_visible = visible;

			if (_displayInstance != null)
			{
				_displayInstance.SetActive(_visible);
			}
		}
	}
}
