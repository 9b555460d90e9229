/*
 * Broadcasts a sound of a given loudness at a grid case to every OnSoundPlay subscriber. The
 * Vector3 overload truncates the coordinates to int, and nothing happens when there are no
 * subscribers.
 */
using UnityEngine;

public class GridSound : GridElement
{
    public delegate void SoundPlayedEvent(SoundLoudness loudness, int x, int y, int z);
    public static event SoundPlayedEvent OnSoundPlay;

    public static void MakeSound(SoundLoudness loudness, Vector3 gridCase)
    {
        if (OnSoundPlay != null) OnSoundPlay(loudness, (int)gridCase.x, (int)gridCase.y, (int)gridCase.z);
    }

    public static void MakeSound(SoundLoudness loudness, int x, int y, int z)
    {
        if (OnSoundPlay != null) OnSoundPlay(loudness, x, y, z);
    }
}
