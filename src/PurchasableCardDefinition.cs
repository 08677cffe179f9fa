/*
 * Serializable data for card shop offers. A card definition gives a rarity, an offer count and a
 * linear price. A frequency definition holds one weighted table per arena, from which a single
 * definition is drawn at random.
 */
#region

using UnityEngine;
using System;

#endregion

[Serializable]
public class PurchasableCardDefinition
{
    public string Item;
    public RarityDefinition.RarityType RarityType;
    public int Count;
    public int BaseCost;
    public float CostIncrement;

    public int CardCost(int alreadyPurchasedCount)
    {
        // Price is BaseCost plus CostIncrement times the number already bought, cut toward zero by
        // the cast. With 100 and 12.5 after three purchases, 137.5 becomes 137.
        return (int) (BaseCost + CostIncrement*alreadyPurchasedCount);
    }
}

[Serializable]
public class PurchasableCardFrequencyDefinition
{
    public string ID;

    public FrequenciesForArena[] FrequenciesForArenas;

    public PurchasableCardDefinition MakeCardTypeChoice(int arena)
    {
        // arena is a zero-based index into the tables; an index outside the array throws.
        return FrequenciesForArenas[arena].MakeCardTypeChoice;
    }

    #region Nested type: FrequenciesForArena

    [Serializable]
    public class FrequenciesForArena
    {
        public FrequencyDatum[] FrequencyData;

        public PurchasableCardDefinition MakeCardTypeChoice
        {
            get
            {
                // Weighted draw over running sums. With weights 2, 0 and 3 the total is 5: a
                // choice of 1.2 or 2.0 picks the first entry (the comparison is less-or-equal),
                // and 4 picks the third. The zero-weight entry is never picked, even when the
                // choice lands on its sum. If every weight is zero, the result is null.
                float choice = UnityEngine.Random.Range(0.0f, TotalFrequency);
                float sum = 0;
                for (int i = 0; i < FrequencyData.Length; i++)
                {
                    sum += FrequencyData[i].Frequency;
                    if (choice <= sum)
                        if (FrequencyData[i].Frequency > 0)
                        {
                            return FrequencyData[i].CardDefinition;
                        }
                }
                return null;
            }
        }

        /// <summary>
        /// Recomputed on every call from the current weights.
        /// </summary>
        private float TotalFrequency
        {
            get
            {
                float sum = 0;
                foreach (FrequencyDatum datum in FrequencyData)
                    sum += datum.Frequency;
                return sum;
            }
        }
    }

    #endregion

    #region Nested type: FrequencyDatum

    [Serializable]
    public class FrequencyDatum
    {
        public PurchasableCardDefinition CardDefinition;
        public float Frequency;
    }

    #endregion
}
