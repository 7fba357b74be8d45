// Stand-in for the Wwise sound engine's AkSoundEngine: it plays nothing, and prints each posted event and
// each stop instead.
using System;
using UnityEngine;

public static class AkSoundEngine
{
    static uint lastPlayingId;

    public static uint PostEvent(string eventName, GameObject gameObject)
    {
        lastPlayingId++;
        Console.WriteLine($"Sound: {eventName} on {gameObject.name} (playing id {lastPlayingId})");
        return lastPlayingId;
    }

    public static void StopAll() => Console.WriteLine("Sound: every sound stops");
}
