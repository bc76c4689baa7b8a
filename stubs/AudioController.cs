// Small working replacement for the audio toolkit's AudioController: there is no sound device, so it
// keeps which named sounds are playing.
using System.Collections.Generic;

public static class AudioController
{
    static readonly HashSet<string> playing = new HashSet<string>();

    public static void Play(string audio_id)
    {
        playing.Add(audio_id);
    }

    public static void Stop(string audio_id)
    {
        playing.Remove(audio_id);
    }

    public static bool IsPlaying(string audio_id)
    {
        return playing.Contains(audio_id);
    }
}
