/*
 * Sound-effect and vibration calls keyed by integer ids and buffer ids, all with empty bodies, so
 * loading, setup, playback and vibration do nothing.
 */
using UnityEngine;

public class SEPlugin
{
    public static void Init()
    {
    }

    public static void Term()
    {
    }

    public static void LoadSE(int buf_id, string path)
    {
    }

    public static void UnLoadSE(int buf_id)
    {
    }

    public static void SetupSE(int id, int buf_id, bool loop)
    {
    }

    public static void PlaySE(int id, float volume)
    {
    }

    public static void Vibrate(long time)
    {
    }

    public static void StopSE()
    {
    }

    /// <summary>
    /// Always false, so a wait for a sound to finish ends immediately.
    /// </summary>
    public static bool IsPlaying(int id)
    {
        return false;
    }
}
