/*
 * Static parsers for lines shaped "[Tag]value". getTag returns the text between the first '[' and
 * the first ']'. The getValue helpers parse everything after the first ']'. Example:
 * "[RGBA]1,0.5,0,1" yields the tag "RGBA" and the colour (1, 0.5, 0, 1). A line without ']' makes
 * Substring throw.
 */
using UnityEngine;
using System.Globalization;


public abstract class LoaderBase : MonoBehaviour
{

	public static string getTag( string text )
	{
		// When '[' is absent, IndexOf gives −1, so the tag starts at index 0.
		int tagStart = text.IndexOf( "[" ) + 1;
		int tagEnd = text.IndexOf( "]" );
		string tag = text.Substring( tagStart, tagEnd - tagStart );
		return tag;
	}
	

	public static string getValueString( string text )
	{
		int valueStart = text.IndexOf( "]" ) + 1;
		string value = text.Substring( valueStart, text.Length - valueStart );
		return value;
	}

	public static int getValueInt( string text )
	{
		string value = getValueString( text );
		return int.Parse( value );
	}

	public static float getValueFloat( string text )
	{
		string value = getValueString( text );
		// Data files write a dot as the decimal separator on every device.
		return float.Parse( value, CultureInfo.InvariantCulture );
	}


	public static bool getValueBool( string text )
	{
		string value = getValueString( text );
		return bool.Parse( value );
	}


	public static Color getValueColor( string text )
	{
		string value = getValueString( text );
		// The value needs at least four comma-separated parts; fewer throw
		// IndexOutOfRangeException.
		string[] rgba = value.Split( ',' );
		return new Color()
				{
						r = float.Parse( rgba[0], CultureInfo.InvariantCulture ),
						g = float.Parse( rgba[1], CultureInfo.InvariantCulture ),
						b = float.Parse( rgba[2], CultureInfo.InvariantCulture ),
						a = float.Parse( rgba[3], CultureInfo.InvariantCulture ),
				};
	}


}
