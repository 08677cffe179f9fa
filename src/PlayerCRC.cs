/*
 * Computes a checksum over the player's premium currency, supplies, XP, level, and each owned
 * card's level and count, to spot edits made outside ValidateCRC/UpdateCRC pairs. Once a mismatch
 * is seen, the error stays set until UpdateCRC(true).
 */
using UnityEngine;

public class PlayerCRC
{
	readonly Player _player;
	/// <summary>
	/// Stays true once set; only a forced UpdateCRC clears it.
	/// </summary>
	bool _crcError = false;
	
	int _crcValue = 0;
	public PlayerCRC( Player player )
	{
		_player = player;
	}

	public bool ValidateCRC()
	{
		// The OR keeps an earlier failure, so one mismatch makes every later call return false.
		_crcError |= !( _crcValue == GenerateCRC() );
		return !_crcError;
	}

	public void UpdateCRC(bool forceReset = false)
	{
        if (forceReset)
        {
            _crcError = false;
        }
		// Without forcing, the new value is stored but a latched error stays set.
		_crcValue = GenerateCRC();
	}

    private int GenerateCRC()
    {
        uint crc = 0;

        StringUID.InitiliseCRCGeneration(ref crc);

        StringUID.CRCGenerationAddInt(_player.Currency.Premium, ref crc);
        StringUID.CRCGenerationAddInt(_player.Currency.Supplies, ref crc);

        StringUID.CRCGenerationAddInt(_player.PlayerInfo.XP, ref crc);
        StringUID.CRCGenerationAddInt(_player.PlayerInfo.Level, ref crc);

        for (int i = 0; i < _player.NumOwnedCards; ++i)
        {
            Card ownedCard = _player.GetOwnedCard(i);
            StringUID.CRCGenerationAddInt(ownedCard.Level, ref crc);
            StringUID.CRCGenerationAddInt(ownedCard.NumberOfCards, ref crc);
        }

        StringUID.FinaliseCRCGeneration(ref crc);

        // The uint result is cast to int and used only for equality checks.
        return (int)crc;
    }
}
