/*
 * A record holding a sound clip to be played.
 */
using UnityEngine;

// A sound plays.
public class FSFX : FDataItem
{
    public AudioClip clip;

    public FSFX(AudioClip clip) : base(Type.FSFX)
    {
        this.clip = clip;
    }
}
