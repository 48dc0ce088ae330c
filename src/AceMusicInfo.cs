/*
 * Carries the chosen song's sound name, music type and level as plain get/set properties, and
 * clear() restores their starting values.
 */
using UnityEngine;

public class AceMusicInfo
{
	string m_soundName = string.Empty;
	eMusic m_musicType;
	eLevel m_level = eLevel.Invalid;
	
	
	public string soundName
	{
		set{	m_soundName = value;}
		get{	return m_soundName;}
	}

	public eMusic musicType
	{
		set{	m_musicType = value;}
		get{	return m_musicType;}
	}
	
	public eLevel level
	{
		set{	m_level = value;}
		get{	return m_level;}
	}

	/// <summary>
	/// The type falls back to Sound001 and not to an Invalid value, unlike level.
	/// </summary>
	public void clear()
	{
		m_level=eLevel.Invalid;
		m_soundName = string.Empty;
		m_musicType= eMusic.Sound001;
	}
}
