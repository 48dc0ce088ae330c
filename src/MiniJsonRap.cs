/*
 * Typed getters over a parsed JSON Hashtable; each returns 0, false, null or an empty string when
 * the table is null or the key is absent or null.
 */
using System.Collections;
using System;

public class MiniJsonRap {
	// int
	public static int getInt(Hashtable jsonObj, string key) {
		if(jsonObj == null) {
			return 0;
		}
		
		object retObj = jsonObj[key];
		if(retObj == null) {
			return 0;
		}
		
		// Parses the value's text, so a fractional value such as 3.5 throws FormatException
		// instead of rounding.
		return Int32.Parse(retObj.ToString());
	}
	
	// float
	public static float getFloat(Hashtable jsonObj, string key) {
		if(jsonObj == null) {
			return 0;
		}
		
		object retObj = jsonObj[key];
		if(retObj == null) {
			return 0;
		}

		return float.Parse(retObj.ToString());
	}
	
	// bool
	public static bool getBool(Hashtable jsonObj, string key) {
		if(jsonObj == null) {
			return false;
		}
		
		object retObj = jsonObj[key];
		if(retObj == null) {
			return false;
		}
		
		// Only these four spellings count as true; "TRUE", "1" or anything else gives false.
		if( retObj.ToString() == "True" 
	    	|| retObj.ToString() == "T" 
	    	|| retObj.ToString() == "true" 
	    	|| retObj.ToString() == "t" ) 
		{
			return true;
		}
		
		return false;
	}
	
	// array
	public static ArrayList getArrayList(Hashtable jsonObj, string key) {
		if(jsonObj == null) {
			return null;
		}
		
		object retObj = jsonObj[key];
		if(retObj == null) {
			return null;
		}
		
		// Throws InvalidCastException if the value is present but is not an ArrayList.
		return (ArrayList)retObj;
	}
	
	// string
	public static string getString(Hashtable jsonObj, string key) {
		if(jsonObj == null) {
			return string.Empty;
		}
		
		object retObj = jsonObj[key];
		if(retObj == null) {
			MyDebugLog.Log("FAILED! minijson getString:" + key);
			return string.Empty;
		}
		
		string retStr = retObj.ToString();
		
		return retStr;
	}
}
