using System;
using UnityEngine;

/// <summary>
/// Keeps one active and one held ticker per RewardType, indexed by the enum's int value.
/// </summary>
public class ValueTickerManager : Singleton<ValueTickerManager>
{
	public bool LevelUpTrigger;

	public ValueTickerManager()
	{}
	
	/// <summary>
	/// Creates a new ValueTicker instance. If there is a running ticker, the new one is put on hold until it is launched
	/// </summary>
	/// <param name="valueType">Value type.</param>
	/// <param name="beginValue">New begin value.</param>
	/// <param name="endValue">New end value.</param>
	public void CreateTicker(RewardAnimationManager.RewardType valueType, int beginValue, int endValue)
	{
		int valueTypeInt = (int)valueType;

		// A newer request replaces any ticker already on hold. Only the latest pending values are
		// kept.
		if (TickerExists(valueType))
		{
			//if we try to put in another ticker while one is already running, put the new one on hold until the old one finishes
			_tickersOnHold[valueTypeInt] = new ValueTicker(beginValue, endValue, 0.3f);
		}
		else
		{
			// 0.3 is the ticker duration in seconds.
			_tickers[valueTypeInt] = new ValueTicker(beginValue, endValue, 0.3f);
			// With no active ticker, a stale held ticker is dropped.
			_tickersOnHold[valueTypeInt] = null;
		}
	}

	public bool TickerExists(RewardAnimationManager.RewardType valueType)
	{
		return _tickers[(int)valueType] != null;
	}

	public bool IsTickerOnHold(RewardAnimationManager.RewardType valueType)
	{
		return _tickersOnHold[(int)valueType] != null;
	}

	/// <summary>
	/// Gets the current value from a running ticker. If the ticker doesn't exist, it returns zero
	/// </summary>
	/// <returns>The ticker value.</returns>
	/// <param name="valueType">Value type.</param>
	public float GetTickerValue(RewardAnimationManager.RewardType valueType)
	{
		// Returns 0 and logs an error when there is no active ticker.
		float value = 0.0f;
		int valueTypeInt = (int)valueType;

		if (_tickers[valueTypeInt] != null)
		{
			value = _tickers[valueTypeInt].CurrentValue;
		}
		else
		{
			Debug.LogError("Trying to get a value from a null ticker. This behaviour is indesirable. Returning 0 by default.");
		}

		return value;
	}

	/// <summary>
	/// Set the current ticker to reset back to the "beginning" while playing out it's animation.
	/// 
	/// Calling this method is useful when a new valuetick happens while the old one is already
	/// playing, since the new one will never play while these is an old one running
	/// </summary>
	/// <param name="valueType">Value type.</param>
	public void LevelTickerDownToZero(RewardAnimationManager.RewardType valueType)
	{
		if (TickerExists(valueType))
		{
			_tickers[(int)valueType].LevelDownToZero();
		}
	}

	/// <summary>
	/// Finished tickers are cleared here, but held tickers are not promoted here. Only LaunchTicker
	/// promotes one, and only while an active ticker still exists.
	/// </summary>
	public void UpdateManager(float elapsedTime)
	{
		// update value tickers
		for (int i = 0; i < _tickers.Length; i++)
		{
			if (_tickers[i] != null)
			{
				_tickers[i].Update(elapsedTime);
				if (_tickers[i].IsFinished)
				{
					_tickers[i] = null;
				}
			}
		}
	}

	public void LaunchTicker(RewardAnimationManager.RewardType valueType)
	{
		if (TickerExists(valueType))
		{
			// if we want to start a new ticker but there is an old one running, level it down
			if (IsTickerOnHold(valueType))
			{
				int valueTypeInt = (int)valueType;
				// The held ticker starts from the value on screen, so the counter does not jump.
				// Example: old at 150 and held 100→300 gives 150→300.
				_tickersOnHold[valueTypeInt].BeginValue = _tickers[valueTypeInt].CurrentValue;
				_tickers[valueTypeInt].ForceQuit();
				_tickers[valueTypeInt] = _tickersOnHold[valueTypeInt];
				_tickersOnHold[valueTypeInt] = null;
			}

			// Launch does nothing on a ticker that is already running.
			_tickers[(int) valueType].Launch();
		}
	}

	/// <summary>
	/// Sized by the number of RewardType names, so four entries.
	/// </summary>
	private ValueTicker[] _tickers = new ValueTicker[Enum.GetNames(typeof(RewardAnimationManager.RewardType)).Length];
	private ValueTicker[] _tickersOnHold = new ValueTicker[Enum.GetNames(typeof(RewardAnimationManager.RewardType)).Length];
}
