/*
 * A record that an effect starts on a hero, given either as a prefab or by name. The name form
 * chains to the prefab constructor with a null prefab and then sets fxName. The owner is kept
 * apart from the hero the effect shows on.
 */
using UnityEngine;

// An effect appears on a hero, from a prefab or by name.
public class FFXBirth : FDataItem
{
    public int id;
    public Hero hero;
    public GameObject fx;
    public string fxName;
    public EffectPos fxPos;
    public Hero owner;
    public bool isDestroyWhenOrderOver;

    public FFXBirth(int id, Hero hero, GameObject fx, EffectPos fxPos, Hero owner, bool isDestroyWhenOrderOver) : base(Type.FFXBirth)
    {
        this.id = id;
        this.hero = hero;
        this.fx = fx;
        this.fxPos = fxPos;
        this.owner = owner;
        this.isDestroyWhenOrderOver = isDestroyWhenOrderOver;
    }

    /// <summary>
    /// The (GameObject) cast picks the prefab constructor; a bare null would match both overloads.
    /// </summary>
    public FFXBirth(int id, Hero hero, string fxName, EffectPos fxPos, Hero owner, bool isDestroyWhenOrderOver)
        : this(id, hero, (GameObject)null, fxPos, owner, isDestroyWhenOrderOver)
    {
        this.fxName = fxName;
    }
}
