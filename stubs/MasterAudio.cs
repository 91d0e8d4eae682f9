// Stand-in for MasterAudio: a played sound is printed; the volume settings are kept in PlayerPrefs.
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySound(string soundName) { Host.Print("[sound] " + soundName); }
}

public static class PersistentAudioSettings
{
    public static float MixerVolume
    {
        get { return PlayerPrefs.GetFloat("MixerVolume", 1); }
        set { PlayerPrefs.SetFloat("MixerVolume", value); }
    }

    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 1); }
        set { PlayerPrefs.SetFloat("MusicVolume", value); }
    }
}
