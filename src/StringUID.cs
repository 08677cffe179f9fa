using System.Text;

/// <summary>
/// Ids made from strings, the CRC-32 of the string's UTF-8 bytes, and CRC-32s built from values.
/// </summary>
public static class StringUID
{
	private static uint[] _table;

	public static int GenerateUID( string text )
	{
		uint crc = 0;
		InitiliseCRCGeneration( ref crc );
		foreach( byte b in Encoding.UTF8.GetBytes( text ?? string.Empty ) )
		{
			crc = AddByte( b, crc );
		}
		FinaliseCRCGeneration( ref crc );
		return (int)crc;
	}

	/// <summary>
	/// Starts a CRC-32 that values are then added to, one at a time, before it is finalised.
	/// </summary>
	public static void InitiliseCRCGeneration( ref uint crc )
	{
		crc = 0xFFFFFFFF;
	}

	/// <summary>
	/// Adds the four bytes of the value, lowest first.
	/// </summary>
	public static void CRCGenerationAddInt( int value, ref uint crc )
	{
		for( int shift = 0; shift < 32; shift += 8 )
		{
			crc = AddByte( (byte)( value >> shift ), crc );
		}
	}

	public static void FinaliseCRCGeneration( ref uint crc )
	{
		crc ^= 0xFFFFFFFF;
	}

	private static uint AddByte( byte b, uint crc )
	{
		if( _table == null )
		{
			uint[] table = new uint[256];
			for( uint i = 0; i < 256; i++ )
			{
				uint entry = i;
				for( int bit = 0; bit < 8; bit++ )
				{
					entry = ( entry & 1 ) != 0 ? 0xEDB88320 ^ ( entry >> 1 ) : entry >> 1;
				}
				table[i] = entry;
			}
			_table = table;
		}
		return _table[( crc ^ b ) & 0xFF] ^ ( crc >> 8 );
	}
}
