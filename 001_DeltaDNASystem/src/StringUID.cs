using System.Text;

/// <summary>
/// Ids made from strings: the CRC-32 of the string's UTF-8 bytes.
/// </summary>
public static class StringUID
{
	private static uint[] _table;

	public static int GenerateUID( string text )
	{
		uint crc = 0xFFFFFFFF;
		foreach( byte b in Encoding.UTF8.GetBytes( text ?? string.Empty ) )
		{
			crc = AddByte( b, crc );
		}
		return (int)( crc ^ 0xFFFFFFFF );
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
