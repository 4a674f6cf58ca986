using UnityEngine;

// A drawn moving effect (projectile) of a hero action; the logic moves it, this only keeps what it was told.
public class DMoveEffect : MonoBehaviour
{
    /// <summary>
    /// Null until Init is called; calling Init again replaces it.
    /// </summary>
    public HeroAction heroAction;

    public void Init(HeroAction action)
    {
        heroAction = action;
    }
}
