/*
 * Serializable group of shop slots; the frequency table of each slot type decides what its single
 * offer will be.
 */
#region

using UnityEngine;
using System;

#endregion

[Serializable]
public class PurchasableCardSlotGroupDefinition
{
    public string PeriodType;
    public PurchasableCardFrequencyDefinition[] SlotTypes;
}
