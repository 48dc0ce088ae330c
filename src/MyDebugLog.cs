/*
 * Thin wrappers over UnityEngine.Debug logging that drop every message unless the player is a
 * development build; the context overloads pass the object through unchanged.
 */
using UnityEngine;

public class MyDebugLog
{
	/// <summary>
	/// Debug.isDebugBuild is read on each call, so it is true in the editor and in development
	/// builds and false in release builds.
	/// </summary>
	static bool isValid()
	{
		if(UnityEngine.Debug.isDebugBuild){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void Log( object message )
	{
		if(isValid()){
			UnityEngine.Debug.Log(message);
		}
	}
	public static void Log( object message, Object context )
	{
		if(isValid()){
			UnityEngine.Debug.Log(message, context);
		}
	}
	public static void LogError( object message )
	{
		if(isValid()){
			UnityEngine.Debug.LogError(message);
		}
	}
	public static void LogError( object message, Object context )
	{
		if(isValid()){
			UnityEngine.Debug.LogError(message, context);
		}
	}
	
	public static void LogWarning( object message )
	{
		if(isValid()){
			UnityEngine.Debug.LogWarning(message);
		}
	}
	public static void LogWarning( object message, Object context )
	{
		if(isValid()){
			UnityEngine.Debug.LogWarning(message, context);
		}
	}
}
