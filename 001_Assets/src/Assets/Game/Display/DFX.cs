using UnityEngine;

// A drawn effect with the id that the logic gave it.
public class DFX : MonoBehaviour
{
    public int id;
    public Hero hero;
    public Hero owner;
    public bool isDestroyWhenOrderOver;
    public bool isSuper;
    public int occurred;

    public void Init(int id, Hero hero, Hero owner, bool isDestroyWhenOrderOver, bool isSuper)
    {
        this.id = id;
        this.hero = hero;
        this.owner = owner;
        this.isDestroyWhenOrderOver = isDestroyWhenOrderOver;
        this.isSuper = isSuper;
    }

    // 特效起作用
    public void Occor()
    {
        occurred++;
    }
}
