/*
 * Tracks one player's command points in fixed-point math: each simulation tick adds elapsed time
 * times the scaled growth rate, doubled in double mode, capped at MaxCommandPoints. CanAfford
 * accepts a cost up to a short pre-spend window beyond the current balance, and Spend deducts at
 * once, reporting how long growth needs to cover any shortfall.
 */
using UnityEngine;

public class BattleCommandPoints {
    public static FixedFloat MaxPreSpendTime = FixedFloat.One + FixedFloat.Half;
    public static FixedFloat x2MaxPreSpendTime = FixedFloat.One;
    public static FixedFloat BaseCommandPointGrowthRate = FixedFloat.One;
    public static FixedFloat InitialCommandPoints = FixedFloat.FromIntValue(5);

    public static FixedFloat MaxCommandPoints = FixedFloat.FromIntValue(10);
    
    public bool DoubleCommandPoints;

    public static FixedFloat LocalPlayerCommandPointMutliplier = FixedFloat.One;
    public static FixedFloat EnemyPlayerCommandPointMutliplier = FixedFloat.One;
    private GameSimulation _simulation;
    private FixedFloat _commandPointScale;
    private FixedFloat _commandPoints;
    private FixedFloat _commandPointOverspend = FixedFloat.Zero;

    public BattleCommandPoints(GameSimulation simulation, FixedFloat commandPointScale) {
        _simulation = simulation;
        // Growth runs on every simulation update event from construction onward.
        _simulation.UpdateSimulation += UpdateSimulation;
        _commandPoints = InitialCommandPoints;
        _commandPointScale = commandPointScale;
    }

    private void UpdateSimulation(FixedFloat elapsedTime) {
        // With scale 1 and elapsedTime 0.5 this adds 0.5 points, or 1 in double mode.
        FixedFloat scaledCommandPointGrowthRate = elapsedTime * CommandPointGrowthRate;
        if (DoubleCommandPoints) {
            scaledCommandPointGrowthRate *= FixedFloat.FromIntValue(2);
        }

        _commandPoints +=  scaledCommandPointGrowthRate;
        if( _commandPoints > MaxCommandPoints ) {
            _commandPoints = MaxCommandPoints;
        }
    }

    public bool CanAfford(int cost) {
        // Window is 1.5 s normally and 1 s in double mode; at rate 1 that allows 1.5 points ahead
        // normally, 2 when doubled.
        FixedFloat maxAhead = (DoubleCommandPoints ? x2MaxPreSpendTime : MaxPreSpendTime) * CommandPointGrowthRate;
        if (DoubleCommandPoints) {
            maxAhead *= FixedFloat.FromIntValue(2);
        }
        return (_commandPoints + maxAhead >= FixedFloat.FromIntValue(cost));
    }

    public void AddPoints (int numPoints) {
        // Bonus points respect the same cap as growth.
        _commandPoints += FixedFloat.FromIntValue (numPoints);
        if( _commandPoints > MaxCommandPoints ) {
            _commandPoints = MaxCommandPoints;
        }
    }

    public FixedFloat CommandPoints {
        get { return _commandPoints; }
        set {
            _commandPoints = value;
        }
    }

    public void Spend(int commandPoints, out FixedFloat delayTillSpendTime) {
        if (FixedFloat.FromIntValue(commandPoints) > _commandPoints) {
            if (DoubleCommandPoints) {
                // Delay is the shortfall over the effective rate, e.g. cost 7 with 5 points at
                // rate 1 gives 2, or 1 doubled.
                delayTillSpendTime = (FixedFloat.FromIntValue(commandPoints) - _commandPoints) / (CommandPointGrowthRate * FixedFloat.FromIntValue(2));
            } else {
                delayTillSpendTime = (FixedFloat.FromIntValue(commandPoints) - _commandPoints) / CommandPointGrowthRate;
            }
        }
        else {
            delayTillSpendTime = FixedFloat.Zero;
        }
        // Deducted even when short, so the balance can go negative until growth repays it.
        _commandPoints -= FixedFloat.FromIntValue(commandPoints);
    }

    public FixedFloat CommandPointGrowthRate {
        get {
            return (_commandPointScale * BaseCommandPointGrowthRate);
        }
    }
}
