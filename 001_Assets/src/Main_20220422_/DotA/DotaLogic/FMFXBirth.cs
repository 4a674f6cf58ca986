using UnityEngine;

// A moving effect (projectile) appears; args carry what its kind of motion needs.
public class FMFXBirth : FDataItem
{
    public int id;
    public Hero hero;
    public HeroAction heroAction;
    public GameObject fx;
    public Vector3 position;
    public object[] args;

    public FMFXBirth(int id, HeroAction heroAction, GameObject fx, Vector3 position, params object[] args) : base(Type.FMFXBirth)
    {
        this.id = id;
        this.heroAction = heroAction;
        this.hero = heroAction != null ? heroAction.mHero : null;
        this.fx = fx;
        this.position = position;
        this.args = args;
    }
}
