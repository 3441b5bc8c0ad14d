// Stand-in for the Unity engine, which can't be had here: saved values, kept as key=value lines in
// a file whose path the host sets.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if( values == null )
				{
					values = new Dictionary<string, int>();
					if( File.Exists( file ) )
					{
						foreach( string[] pair in File.ReadAllLines( file ).Select( l => l.Split( '=' ) ).Where( p => p.Length == 2 ) )
						{
							values[ pair[ 0 ] ] = int.Parse( pair[ 1 ] );
						}
					}
				}
				return values;
			}
		}

		// defaultValue when the key was never set.
		public static int GetInt( string key, int defaultValue = 0 )
		{
			int value;
			return Values.TryGetValue( key, out value ) ? value : defaultValue;
		}

		public static void SetInt( string key, int value )
		{
			Values[ key ] = value;
			File.WriteAllLines( file, values.Select( p => p.Key + "=" + p.Value ) );
		}
	}
}
