using UnityEngine;

/// <summary>
/// The game's sounds. Flapping and diving are asked for on every physics step, so each starts only
/// when it is not already playing. While the saved sound setting is 0 every source is muted.
/// </summary>
public class soundmanager : MonoBehaviour {

    public static soundmanager instanse;
    public AudioSource background, flapping, dive, eagleattack;

    void Awake () {
        instanse = this;
        Update();
    }

    void Update () {
        bool off = PlayerPrefs.GetInt("sound") == 0;
        background.mute = off;
        flapping.mute = off;
        dive.mute = off;
        eagleattack.mute = off;
    }

    public void backgroundsound()
    {
        background.Play();
    }

    public void Birdflapping(bool play)
    {
        loop(flapping, play);
    }

    public void Dive(bool play)
    {
        loop(dive, play);
    }

    void loop(AudioSource source, bool play)
    {
        if (!play)
        {
            source.Stop();
        }
        else if (!source.isPlaying)
        {
            source.Play();
        }
    }
}
