/*
 * Unity component that keeps one shared music selection and one result record, reached through the
 * static instance once Awake has run.
 */
using UnityEngine;

public class DataBase : MonoBehaviour {
	AceResultInfo m_resultInfo = new AceResultInfo();
	AceMusicInfo m_musicInfo = new AceMusicInfo();
	
	private static DataBase  g_instance = null;
	
	public static DataBase instance { get { return g_instance; } }
	
	/// <summary>
	/// The first instance to wake becomes the shared one; later duplicates remove only this
	/// component and leave their GameObject in place.
	/// </summary>
	void Awake() 
	{
		if( g_instance==null ) 
		{ 
			g_instance = this; 
		} else { 
			GameObject.Destroy( this ); 
		} 
	}
	
	public AceResultInfo resultInfo
	{
		set{	m_resultInfo=value;}
		get{	return m_resultInfo;}
	}

	public AceMusicInfo musicInfo
	{
		set{	m_musicInfo=value;}
		get{	return m_musicInfo;}
	}

	public void Clear()
	{
		m_musicInfo.clear();
		m_resultInfo.clear();
	}

	public void SetMusicInfo( string sound_name, eLevel level ,eMusic music_type )
	{
		m_musicInfo.soundName = sound_name;
		m_musicInfo.level = level;
		m_musicInfo.musicType = music_type;
	}
}
