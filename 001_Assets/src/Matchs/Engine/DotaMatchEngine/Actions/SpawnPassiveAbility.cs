/// <summary>
/// Holds back a passive ability until the hero's dataInited event fires. The subclass's _Spawned
/// then runs only if the hero's grade reaches layout.spawnGrade. The component destroys itself
/// either way, so it acts at most once.
/// </summary>
public abstract class SpawnPassiveAbility : MatchBehavior
{
    public Layout_SpawnPassiveAbility layout;

    protected abstract void _Spawned();

    /// <summary>
    /// Zero-based level of the layout's skill slot: a stored level of 3 gives 2, and a slot beyond
    /// skillLvs gives 0.
    /// </summary>
    public int levelIndex
    {
        get 
        {
            if ((int)layout.skillPos < mHero.dynamicData.skillLvs.Length)
            {
                return mHero.dynamicData.skillLvs[(int)layout.skillPos] - 1;
            }
            else
            {
                return 0;
            }
        }
    }

    protected Hero mHero { get { if(_mHero == null){_mHero = GetComponent<Hero>();} return _mHero; } }
    private Hero _mHero;

    protected override void _Awake()
    {
        // The handler is subscribed in _Awake, so the Hero component must already exist here;
        // _Destroy unsubscribes it.
        mHero.dataInited += mHero_dataInited;
    }

    void mHero_dataInited(Hero hero)
    {
        if (mHero.grade >= layout.spawnGrade)
        {
            _Spawned();
        }

        Destroy(this);
    }

    protected override void _Destroy()
    {
        mHero.dataInited -= mHero_dataInited;
        base._Destroy();
    }
}
