/*
 * Debug menu top page: Start waits on the base onStart with 0 and Name, and draw and execute do
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuTop : DebugMenuBase
{
	public string Name = "MenuTop";
	
	IEnumerator Start(){
		yield return StartCoroutine(onStart(0, Name)); 
	}
	        public override void draw()
		{
	        }
	        public override void execute()
		{
	        }
}
