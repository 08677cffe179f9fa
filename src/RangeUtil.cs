using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class that manages range rings and spawns them into the world.  Useful because there's an object
/// that can create and remove a number of range rings at the same time rather then have to do it all manually.
/// </summary>
class RangeUtil
{
	/// <summary>
	/// Shared templates for every RangeUtil. They are created once, kept inactive, and cloned for
	/// each ring.
	/// </summary>
	private static GameObject _sRange = null;
	private static GameObject _sRangeMin = null;
	private static GameObject _sRangeExplosion = null;
	private static GameObject _sRangeSquare = null;
	private static GameObject _sRangeTarget = null;

	/// <summary>
	/// Every ring kind except dead-zone rings goes here. DisableRangeRing indexes only this list,
	/// in creation order.
	/// </summary>
	private List<GameObject> _rangeIndicators = new List<GameObject>();
	private List<GameObject> _rangeMinIndicators = new List<GameObject>();

	/// <summary>
	/// Load our range ring prefab up.
	/// </summary>
	public static void LoadResources()
	{
		// _sRange serves as the loaded flag, so all five templates are instantiated together on
		// the first call.
		if (_sRange == null)
		{
			_sRange = (GameObject)GameObject.Instantiate(ResourceUtil.Load("3D/Models/Props/RangeRing"));
			_sRangeMin = (GameObject)GameObject.Instantiate(ResourceUtil.Load("3D/Models/Props/RangeRingMin"));
			_sRangeExplosion = (GameObject)GameObject.Instantiate(ResourceUtil.Load("3D/Models/Props/RangeRingExplosion"));
			_sRangeSquare = (GameObject)GameObject.Instantiate(ResourceUtil.Load("3D/Models/Props/RangeSquare"));
			_sRangeTarget = (GameObject)GameObject.Instantiate(ResourceUtil.Load("3D/Models/Props/RangeRingTarget"));

			// Templates stay hidden so they never show in the scene. Only a missing main ring is
			// logged; a missing other template just skips that ring kind.
			if (_sRange != null)
			{
				_sRange.SetActive(false);
			}
			else
			{
				Debug.LogError("Couldn't load footprint model");
			}

			if (_sRangeMin != null)
			{
				_sRangeMin.SetActive(false);
			}

			if (_sRangeSquare != null)
			{
				_sRangeSquare.SetActive(false);
			}

			if (_sRangeExplosion != null)
			{
				_sRangeExplosion.SetActive(false);
			}

			if (_sRangeTarget != null)
			{
				_sRangeTarget.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Create a range ring, attach it to a new parent, and then store it in a list to destroy later
	/// </summary>
	/// <param name="parent">The object that ring should be parented to</param>
	/// <param name="offset">The offset from the parent that it should be created at</param>
	/// <param name="range">The size of the range ring</param>
	/// <param name="minRange">The size of the dead zone.  If your range is 5, and your min range is 3, it will create a ring that with an radius of 5, which radius 3 missing in the middle</param>
	public void AttachRangeRing(Transform parent, FixedVector2 offset, float range, float minRange = 0f)
	{
		if (_sRange != null)
		{
			// The clone copies the template's inactive state, so it is activated here. X and Z
			// take the range and Y stays 0.25, e.g. range 5 gives scale (5, 0.25, 5).
			GameObject instance = (GameObject)GameObject.Instantiate(_sRange);
			instance.SetActive(true);
			instance.SetLayer(GameSimulation.Instance.Layer);
			instance.transform.parent = parent;
			instance.transform.localPosition = FixedVector3.FromVector2(offset);
			instance.transform.localScale = new Vector3(range, 0.25f, range);

			_rangeIndicators.Add(instance);
		}

		// The dead-zone ring is only created when minRange > 0. It is a separate object with the
		// same centre as the outer ring.
		if (_sRangeMin != null && minRange > 0)
		{
			GameObject instance = (GameObject)GameObject.Instantiate(_sRangeMin);
			instance.SetActive(true);
			instance.SetLayer(GameSimulation.Instance.Layer);
			instance.transform.parent = parent;
			instance.transform.localPosition = FixedVector3.FromVector2(offset);
			instance.transform.localScale = new Vector3(minRange, 0.25f, minRange);

			_rangeMinIndicators.Add(instance);
		}
	}

	/// <summary>
	/// Like AttachRangeRing, but uses the explosion ring asset and returns the created ring.
	/// </summary>
	public GameObject AttachDeathRangeRing(Transform parent, FixedVector2 offset, float range)
	{
		// Stays null when the explosion template failed to load, so callers must check the result.
		GameObject instance = null;
		if (_sRangeExplosion != null)
		{
			instance = (GameObject)GameObject.Instantiate(_sRangeExplosion);
			instance.SetActive(true);
			instance.SetLayer(GameSimulation.Instance.Layer);
			instance.transform.parent = parent;
			instance.transform.localPosition = FixedVector3.FromVector2(offset);
			instance.transform.localScale = new Vector3(range, 0.25f, range);

			_rangeIndicators.Add(instance);
		}

		return instance;
	}

	/// <summary>
	/// minRange is accepted but not used for square rings.
	/// </summary>
	public void AttachSquareRangeRing(Transform parent, FixedVector2 offset, float range, float minRange = 0f)
	{
		if (_sRangeSquare != null)
		{
			GameObject instance = (GameObject)GameObject.Instantiate(_sRangeSquare);
			instance.SetActive(true);
			instance.SetLayer(GameSimulation.Instance.Layer);
			instance.transform.parent = parent;
			instance.transform.localPosition = FixedVector3.FromVector2(offset);
			instance.transform.localScale = new Vector3(range, 0.25f, range);

			_rangeIndicators.Add(instance);
		}
	}

	/// <summary>
	/// With hide set, the object still exists and still takes a slot in _rangeIndicators; only its
	/// first child MeshRenderer is disabled.
	/// </summary>
	public void AttachRectangleRangeRing(Transform parent, FixedVector2 offset, float rangeX, float rangeY, bool hide = false)
	{
		if (_sRangeSquare != null)
		{
			GameObject instance = (GameObject)GameObject.Instantiate(_sRangeSquare);
			instance.SetActive(true);
			instance.SetLayer(GameSimulation.Instance.Layer);
			instance.transform.parent = parent;
			instance.transform.localPosition = FixedVector3.FromVector2(offset);
			instance.transform.localScale = new Vector3(rangeX, 0.25f, rangeY);

			if (hide)
			{
				instance.GetComponentInChildren<MeshRenderer>().enabled = false;
			}

			_rangeIndicators.Add(instance);
		}
	}

	/// <summary>
	/// One hidden rectangle per payload target, then one visible rectangle at PayloadPoint widened
	/// by WaveSubdivisions. For example, rangeX 2 with 4 subdivisions gives a width of 8.
	/// </summary>
	public void AttachWaveRangeRing(Transform parent, Payload payload, float rangeX, float rangeY)
	{
		for (int i = 0; i < payload.NumPayloads; ++i)
		{
			AttachRectangleRangeRing(parent, payload.GetPayloadTarget(i), rangeX, rangeY, true);
		}

		AttachRectangleRangeRing(parent, payload.PayloadPoint, rangeX*payload.Definition.WaveSubdivisions, rangeY);
	}

	public void AttachRangeRingTarget(Transform parent, FixedVector2 offset, float range)
	{
		if (_sRangeTarget != null)
		{
			GameObject instance = (GameObject)GameObject.Instantiate(_sRangeTarget);
			instance.SetActive(true);
			instance.SetLayer(GameSimulation.Instance.Layer);
			instance.transform.parent = parent;
			instance.transform.localPosition = FixedVector3.FromVector2(offset);
			instance.transform.localScale = new Vector3(range, 0.25f, range);

			_rangeIndicators.Add(instance);
		}
	}

	/// <summary>
	/// Safely destroy and disconnect all of the indicators we have attached to us.
	/// </summary>
	public void Clear()
	{
		foreach (GameObject rangeIndicator in _rangeIndicators)
		{
			// detach from parent immediately instead of delayed - else it will end up
			// actually attaching and hiding the child from OnEnable
			rangeIndicator.transform.parent = null;
			rangeIndicator.SetActive(false);
			GameObject.Destroy(rangeIndicator);
		}

		foreach (GameObject rangeIndicator in _rangeMinIndicators)
		{
			// detach from parent immediately instead of delayed -- else it will end up
			// actually attaching and hiding the child from OnEnable
			rangeIndicator.transform.parent = null;
			rangeIndicator.SetActive(false);
			GameObject.Destroy(rangeIndicator);
		}

		// Destroy is deferred to the end of the frame, so the lists are emptied here to stop
		// destroyed objects being reached again.
		_rangeIndicators.Clear();
		_rangeMinIndicators.Clear();
	}

	/// <summary>
	/// Disable a range indicator, front of the list is the first one created
	/// </summary>
	/// <param name="index">Index of the range indicator, 0 being first one created</param>
	public void DisableRangeRing(int index)
	{
		// Out-of-range indices are ignored.
		if (index >= 0 && index < _rangeIndicators.Count)
		{
			_rangeIndicators[index].SetActive(false);
		}
	}

}
