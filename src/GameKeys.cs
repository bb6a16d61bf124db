using System.Collections.Generic;

// The game's saved keys: each key holds named fields of whole numbers, and a field never set reads 0.
public class GameKeys
{
	private readonly Dictionary<(string key, string field), int> values = new Dictionary<(string key, string field), int>();

	public int Valuei( string key, string field )
	{
		return values.GetValueOrDefault( ( key, field ) );
	}

	public void Seti( string key, int value, string field )
	{
		values[( key, field )] = value;
	}
}
