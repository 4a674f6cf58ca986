/*
 * Models one combatant in a match: it keeps its stats in encoded form, works out effective stats
 * through a chain of property effects, and moves health, energy and state through guarded setters.
 * _Awake registers the hero in the shared allHeros list and looks up its proxy and actions. _Start
 * then picks the encoding factors, encodes base-plus-equipment stats, sets the starting health,
 * energy and random indexes, and subscribes to the static HeroAction pause and super-attack
 * events; _Destroy undoes the registration and subscriptions. Most visual changes are recorded as
 * frame data on MatchManager only when quick mode is off, while the match logic runs either way.
 * Death runs as a coroutine that lets effects act before and after the die animation.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using PureMVC.Patterns;

public class Hero : MatchBehavior
{
    public delegate void HeroDataEventHandler(Hero hero);
    /// <summary>
    /// Raised at the end of _Start, after facing is set and before boss scaling and event
    /// subscription.
    /// </summary>
    public event HeroDataEventHandler spawned;
    /// <summary>
    /// Raised in _Start once the stats are encoded but before health and energy get their starting
    /// values, so handlers see maxHealth but not the starting health.
    /// </summary>
    public event HeroDataEventHandler dataInited;
    public delegate void HeroEventHandler();
    /// <summary>
    /// Raised by _SetHealth whenever the requested change is non-zero, even if clamping leaves the
    /// stored value the same.
    /// </summary>
    public event HeroEventHandler healthChange;
    public event HeroEventHandler energyChange;
    /// <summary>
    /// Static, so it is shared by every hero; _Funeral raises it only when no resurrection took
    /// place.
    /// </summary>
    public static event HeroEventHandler anyDie;
    /// <summary>
    /// Raised at the start of both _Die and SummonDie, before any death effects run.
    /// </summary>
    public event HeroEventHandler leave;
    /// <summary>
    /// Raised from _Funeral only when OnDieResurrect is absent or declines to resurrect.
    /// </summary>
    public event HeroEventHandler die;
    /// <summary>
    /// Raised at the end of _Funeral when something has moved the state off Die during the funeral.
    /// </summary>
    public event HeroEventHandler revive;

    private Layout_Hero _aHero;
    public Layout_Hero aHero
    {
        get
        {
            // The Layout_Hero component is fetched once and then cached; the FX and SFX getters
            // below all read through it.
            if (_aHero == null)
            {
                _aHero = gameObject.GetComponent<Layout_Hero>();
            }
            return _aHero;
        }
    }

    /// <summary>
    /// Scale factor pushed through FScale by ResetScale for boss heroes.
    /// </summary>
    public const float mBossScale = 1.3f;
    public const string bossFX = "BossFX";

    /// <summary>
    /// Starts from the layout's facing in _Awake; TurnFace is the only code here that flips it.
    /// </summary>
    private bool _isFacingRight = true;
    public bool isFacingRight
    {
        get
        {
            return _isFacingRight;
        }
    }

    public GameObject hurtFX
    {
        get { return aHero.hurtFX; }
    }
    public GameObject deathFX
    {
        get { return aHero.deathFX; }
    }
    public AudioClip hurtSFX
    {
        get { return aHero.hurtSFX; }
    }
    public AudioClip deathSFX
    {
        get { return aHero.deathSFX; }
    }

    public const string ANIMATION_SUFFIX = "_animation";
    /// <summary>
    /// Rate stats are added to this base as parts per ten thousand, so a HealthRate of 2000 scales
    /// max health by 12000/10000 = 1.2.
    /// </summary>
    public const int RATE_BASE = 10000;
    /// <summary>
    /// Divisor for percentage-style values: table random entries and the Strength, Intelligence,
    /// Agility and Dodge rate terms.
    /// </summary>
    public const int RATE_PERCENT_BASE = 100;
    private List<HeroAction> _actions;
    public List<HeroAction> actions { get { return _actions; } }
    public HeroAction mAction
    {
        get
        {
            // Returns the first running action that has not been told to force quit, or null when
            // no action qualifies.
            return _actions.Find(a => a.isRunning && !a.forceQuit);
        }
    }
    private HeroAction _superAction;
    public HeroAction superAction { get { return _superAction; } }
    /// <summary>
    /// Render or update order taken from the hero id: an id of 4 gives -4 because even values are
    /// negated, and an id of -3 gives 3.
    /// </summary>
    private int _queue;
    public int queue { get { return _queue; } }
    private HeroAnimation _heroAnimation;
    public HeroAnimation heroAnimation { get { return _heroAnimation; } }
    /// <summary>
    /// Together with _delay this drives the countdown in _OnUpdate that clears a finished one-shot
    /// animation.
    /// </summary>
    private bool _isAnimationLoop;
    private float _delay;
    private float _animationTimeScale;
    public float animationTimeScale { get { return _animationTimeScale; } }
    private Color _animationColor = Color.white;
    public Color animationColor { get { return _animationColor; } }
    private Vector3 _animationHSV = Vector3.zero;
    public Vector3 animationHSV { get { return _animationHSV; } }

    public int grade
    {
        get { return dynamicData.grade; }
    }

    /// <summary>
    /// The 50 and 1 defaults are read raw before _Start, while both factors are still 0, so
    /// decoding returns them unchanged; _Start overwrites them with encoded values.
    /// </summary>
    private int _maxHealth = 50;
    private int _maxEnergy = 1;
    private int _attack;
    private int _magic;
    private int _defense;
    private int _antiMagic;
    private int _phyCrit;
    private int _magicCrit;
    private int _hpSpeed;
    private int _mpSpeed;
    private int _phyPen;
    private int _magicPen;
    private int _vampire;
    private int _cure;
    private int _dodge;
    private int _energyCostDec;
    private int _attackDistance;
    private int _attackSpeed;
    private int _moveSpeed;
    /// <summary>
    /// Unlike the other stats this one is stored and returned unencoded.
    /// </summary>
    private int _superActionDistance = 100;
    /// <summary>
    /// Compared with baseData.tplID in GetNearOpp; a hero with this template measures full 3D
    /// distance instead of the horizontal gap.
    /// </summary>
    private int heroCalcSpaceDistance = 10043;
    /// <summary>
    /// Advances with each Random call and wraps to 0 at the end of the table; _Start seeds it from
    /// the hero id.
    /// </summary>
    private int _randomIndex;
    /// <summary>
    /// Fixed in _Start and never advanced, so FixRandom returns the same draw for the hero every
    /// time.
    /// </summary>
    private int _fixRandomIndex;
    [NonSerialized]
    public int hurtOther;
    public bool isTurnStart;
    private bool _isFuneraling;
    /// <summary>
    /// Both hold encoded values; read them through health and energy, never directly.
    /// </summary>
    protected int _health;
    protected int _energy;

    public int baseStrength { get { return baseData.strength; } }
    public int baseAgility { get { return baseData.agility; } }
    public int baseIntelligence { get { return baseData.intelligence; } }
    /// <summary>
    /// The base getters decode the stored fields and apply no effects; the effective versions
    /// further down feed these into _PropertyChange.
    /// </summary>
    public virtual int maxEnergy { get { return _UnFactorValue(_maxEnergy); } }
    public virtual int baseAttack { get { return _UnFactorValue(_attack); } }
    public virtual int baseMagic { get { return _UnFactorValue(_magic); } }
    public virtual int baseDefense { get { return _UnFactorValue(_defense); } }
    public virtual int baseAntiMagic { get { return _UnFactorValue(_antiMagic); } }
    public virtual int basePhyCrit { get { return _UnFactorValue(_phyCrit); } }
    public int baseMagicCrit { get { return _UnFactorValue(_magicCrit); } }
    public int baseHpSpeed { get { return _UnFactorValue(_hpSpeed); } }
    public int baseMpSpeed { get { return _UnFactorValue(_mpSpeed); } }
    public int basePhyPen { get { return _UnFactorValue(_phyPen); } }
    public int baseMagicPen { get { return _UnFactorValue(_magicPen); } }
    public int baseVampire { get { return _UnFactorValue(_vampire); } }
    public int baseCure { get { return _UnFactorValue(_cure); } }
    public int baseDodge { get { return _UnFactorValue(_dodge); } }
    public int energyCostDec { get { return _UnFactorValue(_energyCostDec); } }
    public int attackDistance { get { return _UnFactorValue(_attackDistance); } }
    public int baseAttackSpeed { get { return _UnFactorValue(_attackSpeed); } }
    public int baseMoveSpeed { get { return _UnFactorValue(_moveSpeed); } }
    public int superActionDistance { get { return _superActionDistance; } }
    public int randomIndex
    {
        get { return _randomIndex; }
        set { _randomIndex = value; }
    }

    public static List<Hero> allHeros = new List<Hero>();
    /// <summary>
    /// Uses realTeamID, so a persuaded hero still counts for its original side; dying heroes count
    /// as alive until their state reaches Die.
    /// </summary>
    public static bool IsMyHeroAlive { get { return allHeros.Exists(h => h.isRealMine && h.state != HeroState.Die); } }
    public static bool IsOppHeroAlive { get { return allHeros.Exists(h => !h.isRealMine && h.state != HeroState.Die); } }
    /// <summary>
    /// True only for a boss whose running super action has been told to force quit.
    /// </summary>
    public bool isSuperActionBeStop { get { return actions.Exists(a => a.isRunning && a.isSuperAction && a.forceQuit) && isBoss; } }

    [NonSerialized]
    public bool isSuperMove = true;

    public float superMoveCoefficient = 1.4f;

    /// <summary>
    /// Multiplier used only by moveOutSpeed and moveOutScale.
    /// </summary>
    public float walkOutCoefficient = 1.7f;

    public bool isMyHeroAlive
    {
        get { return IsMyHeroAlive; }
    }

    public bool isOppHeroAlive
    {
        get { return IsOppHeroAlive; }
    }

    public bool ExistStateEffect(params Type[] types)
    {
        // An empty type list never matches.
        if (types.Length < 1)
        {
            return false;
        }

        List<StateEffect> components = this.GetComponents<StateEffect>();
        foreach (var between in components)
        {
            foreach (var type in types)
            {
                // Compares exact runtime types, so a subclass of a listed effect does not match.
                if (between.GetType() == type)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool CanDoSuperAction()
    {
        // The checks run cheapest first; the nearest-opponent search and the distance test come
        // last.
        if (dotaProxy.isCurrentOrderOver)
        {
            return false;
        }
        if (state == HeroState.Die)
        {
            return false;
        }
        if (state == HeroState.Idle)
        {
            return false;
        }
        if (state == HeroState.Dying)
        {
            return false;
        }
        if (ExistStateEffect(typeof(Silenced),
            typeof(Stunned),
            typeof(Locked),
            typeof(InPetrifaction)))
        {
            return false;
        }
        if (GetComponent<Unreachable>() != null)
        {
            return false;
        }
        Hero hero = GetNearOpp();
        if (hero == null)
        {
            return false;
        }
        // Position x is scaled by 100 to match the stat's units, with 20% slack: a
        // superActionDistance of 100 gives a limit of 120, so an x gap of 1.1 (110) passes and
        // 1.25 (125) fails.
        bool boolean = Mathf.Abs(matchObject.position.x - hero.matchObject.position.x) * 100f < superActionDistance * 1.2f;
        if (!boolean)
        {
            return false;
        }
        return true;
    }

    public Hero GetNearOpp()
    {
        Hero nearOpp = null;
        float nearOppDistance = Single.MaxValue;
        allHeros.ForEach(h =>
        {
            // Other heroes are filtered by their real team against this hero's teamID, which flips
            // under Persuaded, so a persuaded hero hunts its real allies; dying and dead heroes
            // are skipped.
            if (h.realTeamID != teamID && h != this && h.state != HeroState.Die && h.state != HeroState.Dying)
            {
                if (baseData.tplID != heroCalcSpaceDistance)
                {
                    float distance = Mathf.Abs((h.position - position).x);
                    // The strict comparison keeps the first hero found on a tie; the method
                    // returns null when nobody qualifies.
                    if (nearOppDistance > distance)
                    {
                        nearOpp = h;
                        nearOppDistance = distance;
                    }
                }
                else
                {
                    float distance = Vector3.Distance(h.position, position);
                    if (nearOppDistance > distance)
                    {
                        nearOpp = h;
                        nearOppDistance = distance;
                    }
                }
            }
        });
        return nearOpp;
    }

    public bool isFuneraling { get { return _isFuneraling; } }

    /// <summary>
    /// -1 is not a valid state, so the first assignment of any real state differs from it and runs
    /// _SetState.
    /// </summary>
    protected HeroState _state = (HeroState)(-1);
    public virtual HeroState state
    {
        get { return _state; }
        set
        {
            SetState(value, false);
        }
    }

    public void SetState(HeroState value, bool force)
    {
        // A forced change skips GetChangedState, and with it the state-effect rewrites and the Die
        // lock, but _SetState still refuses to leave AttackEnd.
        if (force)
        {
            if (_state != value)
            {
                _SetState(value);
            }
        }
        else
        {
            HeroState _value = GetChangedState(value);
            if (_state != _value)
            {
                _SetState(_value);
            }
        }
    }

    public virtual HeroType type { get { return (HeroType)(-1); } }

    /// <summary>
    /// Under Persuaded the hero reports the opposite side of its real team; isMine and targeting
    /// use this value, while isRealMine and bookkeeping use realTeamID.
    /// </summary>
    public int teamID
    {
        get
        {
            if (ExistStateEffect(typeof(Persuaded)))
            {
                if (isRealMine)
                {
                    return dotaProxy.oppTeamID;
                }
                else
                {
                    return dotaProxy.myTeamID;
                }
            }
            else
            {
                return realTeamID;
            }
        }
    }

    public int realTeamID
    {
        get
        {
            if (dynamicData != null)
            {
                return dynamicData.other.teamID;
            }
            else
            {
                Log.Debug("realTeamID.dynamicData is null");
            }
            // Falls back to 0 after logging when the dynamic data is missing.
            return 0;
        }
    }

    public bool isMine { get { return teamID == dotaProxy.myTeamID; } }
    public bool isRealMine { get { return realTeamID == dotaProxy.myTeamID; } }

    private int _PropertyChange(HeroProperty property, int value)
    {
        // Effects run in a chain, each taking the previous output: first the hero's own
        // HeroPropertyEffect components in component order, then the global effects registered for
        // this property.
        List<HeroPropertyEffect> components = this.GetComponents<HeroPropertyEffect>();
        foreach (var effect in components)
        {
            value = effect.Change(property, value);
        }
        if (AllHeroPropertyEffect.allEffects.ContainsKey(property))
        {
            foreach (var effect in AllHeroPropertyEffect.allEffects[property])
            {
                value = effect.Change(property, value, this);
            }
        }
        return value;
    }

    /// <summary>
    /// Same chain as the int version, for speed-style stats that stay fractional.
    /// </summary>
    private float _PropertyChange(HeroProperty property, float value)
    {
        List<HeroPropertyEffect> components = this.GetComponents<HeroPropertyEffect>();
        foreach (var effect in components)
        {
            value = effect.Change(property, value);
        }
        if (AllHeroPropertyEffect.allEffects.ContainsKey(property))
        {
            foreach (var effect in AllHeroPropertyEffect.allEffects[property])
            {
                value = effect.Change(property, value, this);
            }
        }
        return value;
    }

    /// <summary>
    /// Effective stats are clamped at 0 after all effects; hitRate starts from 0 and is not
    /// clamped, so it may go negative.
    /// </summary>
    public int attack { get { return Mathf.Max(0, _PropertyChange(HeroProperty.Attack, baseAttack)); } }
    public int defense { get { return Mathf.Max(0, _PropertyChange(HeroProperty.Defense, baseDefense)); } }
    public int magic { get { return Mathf.Max(0, _PropertyChange(HeroProperty.Magic, baseMagic)); } }
    public int antiMagic { get { return Mathf.Max(0, _PropertyChange(HeroProperty.AntiMagic, baseAntiMagic)); } }
    public int phyCrit { get { return Mathf.Max(0, _PropertyChange(HeroProperty.PhyCrit, basePhyCrit)); } }
    public int hitRate { get { return _PropertyChange(HeroProperty.HitRate, 0); } }
    public int vampire { get { return Mathf.Max(0, _PropertyChange(HeroProperty.Vampire, baseVampire)); } }
    public int magicCrit { get { return Mathf.Max(0, _PropertyChange(HeroProperty.MagicCrit, baseMagicCrit)); } }
    public int hpSpeed { get { return Mathf.Max(0, _PropertyChange(HeroProperty.HpSpeed, baseHpSpeed)); } }
    public int mpSpeed { get { return Mathf.Max(0, _PropertyChange(HeroProperty.MpSpeed, baseMpSpeed)); } }
    public int phyPen { get { return Mathf.Max(0, _PropertyChange(HeroProperty.PhyPen, basePhyPen)); } }
    public int magicPen { get { return Mathf.Max(0, _PropertyChange(HeroProperty.MagicPen, baseMagicPen)); } }
    public int dodge
    {
        get
        {
            // The DodgeRate contribution is in hundredths before it is added: base 10 with a
            // DodgeRate of 250 gives 10 + 2 = 12 before the Dodge effects run.
            int _baseDodge = baseDodge + _PropertyChange(HeroProperty.DodgeRate, 0) / RATE_PERCENT_BASE;
            return Mathf.Max(0, _PropertyChange(HeroProperty.Dodge, _baseDodge));
        }
    }
    public int strengthex
    {
        get
        {
            // The base stat is scaled only by the StrengthRate effects, so with no rate effects
            // this starts from 0; base 80 with rate 50 gives 40 before the Strength effects. The
            // intelligence and agility getters below follow the same pattern.
            int _baseStrength = baseStrength * _PropertyChange(HeroProperty.StrengthRate, 0) / RATE_PERCENT_BASE;
            return _PropertyChange(HeroProperty.Strength, _baseStrength);
        }
    }
    public int intelligenceex
    {
        get
        {
            int _baseIntelligence = baseIntelligence * _PropertyChange(HeroProperty.IntelligenceRate, 0) / RATE_PERCENT_BASE;
            return _PropertyChange(HeroProperty.Intelligence, _baseIntelligence);
        }
    }
    public int agilityex
    {
        get
        {
            int _baseAgility = baseAgility * _PropertyChange(HeroProperty.AgilityRate, 0) / RATE_PERCENT_BASE;
            return _PropertyChange(HeroProperty.Agility, _baseAgility);
        }
    }
    public virtual int maxHealth
    {
        get
        {
            // Integer math in parts per ten thousand: 1000 health with HealthRate 2000 gives 1000
            // * 12000 / 10000 = 1200, and with HealthRate -2500 it gives 750.
            int _maxHealth = _UnFactorValue(this._maxHealth) * (RATE_BASE + _PropertyChange(HeroProperty.HealthRate, 0)) / RATE_BASE;
            return Mathf.Max(0, _PropertyChange(HeroProperty.HealthMax, _maxHealth));
        }
    }
    /// <summary>
    /// Same rate formula as maxHealth, using CureRate, then the Cure effects and a clamp at 0.
    /// </summary>
    public int cure { get { return Mathf.Max(0, _PropertyChange(HeroProperty.Cure, (baseCure * (RATE_BASE + _PropertyChange(HeroProperty.CureRate, 0)) / RATE_BASE))); } }
    public float moveSpeed
    {
        get
        {
            // A base of 300 with MoveSpeedRate -5000 gives 150; after the MoveSpeed effects and
            // the clamp, isSuperMove raises it to 150 * 1.4 = 210.
            float _baseMoveSpeed = (baseMoveSpeed * (RATE_BASE + _PropertyChange(HeroProperty.MoveSpeedRate, 0))) / 10000f;
            float _moveSpeed = Mathf.Max(0f, _PropertyChange(HeroProperty.MoveSpeed, _baseMoveSpeed));
            if (isSuperMove)
            {
                return _moveSpeed * superMoveCoefficient;
            }
            else
            {
                return _moveSpeed;
            }
        }
    }

    public float moveOutSpeed
    {
        get
        {
            // Same speed pipeline as moveSpeed, but always multiplied by walkOutCoefficient rather
            // than the super-move factor.
            float _baseMoveSpeed = (baseMoveSpeed * (RATE_BASE + _PropertyChange(HeroProperty.MoveSpeedRate, 0))) / 10000f;
            float _moveSpeed = Mathf.Max(0f, _PropertyChange(HeroProperty.MoveSpeed, _baseMoveSpeed));
            return _moveSpeed * walkOutCoefficient;
        }
    }

    public float attackSpeed
    {
        get
        {
            // Float version of the rate formula, so fractional attack speeds survive into
            // attackTimeScale.
            float _baseAttackSpeed = (baseAttackSpeed * (RATE_BASE + _PropertyChange(HeroProperty.AttackSpeedRate, 0))) / 10000f;
            return Mathf.Max(0f, _PropertyChange(HeroProperty.AttackSpeed, _baseAttackSpeed));
        }
    }

    /// <summary>
    /// A speed of 300 plays the run animation at normal rate and an attack speed of 100 plays
    /// attacks at normal rate; higher values speed them up.
    /// </summary>
    public float moveTimeScale { get { return moveSpeed / 300f; } }
    public float attackTimeScale { get { return attackSpeed / 100f; } }

    public float moveOutScale { get { return moveOutSpeed / 300f; } }

    public int health { get { return _UnFactorValue(_health); }
        set { 
                // Skips the call when the decoded value already matches; because force is false,
                // setting health on a dead hero does nothing.
                if (_UnFactorValue(_health) != value)
                    {
                        _SetHealth(value, false); 
                    }
            }
    }
    public int energy
    {
        get { return _UnFactorValue(_energy); }
        set
        {
            // Same guard as health; _SetEnergy also ignores dead heroes.
            if (_UnFactorValue(_energy) != value)
            {
                _SetEnergy(value);
            }
        }
    }

    public HeroDynamicData dynamicData { get { return baseData.dynamicData; } }
    public bool isBoss { get { return dynamicData.isBoss; } }

    public HeroData baseData;
    private DotaProxy _dotaProxy;
    public DotaProxy dotaProxy { get { return _dotaProxy; } }

    public Vector3 position { get { return matchObject.position; } }
    private ActionAI _actionAI;
    public ActionAI actionAI
    {
        get
        {
            if (_actionAI == null)
            {
                _actionAI = this.GetComponent<ActionAI>();
            }
            return _actionAI;
        }
    }

    public int Random(int min, int max)
    {
        int _random = 0;
        // Walks the shared table in order and wraps to the start when the index passes the end.
        if (_randomIndex >= dotaProxy.randoms.Length)
        {
            _randomIndex = 0;
        }
        _random = dotaProxy.randoms[_randomIndex];
        _randomIndex++;
        // A table entry of 50 with Random(10, 30) gives 10 + 50 * 20 / 100 = 20; the division
        // truncates toward zero.
        return min + _random * (max - min) / RATE_PERCENT_BASE;
    }

    public int FixRandom(int min, int max)
    {
        // Reads the entry fixed in _Start without advancing, so repeated calls with the same
        // bounds return the same value.
        return min + dotaProxy.randoms[_fixRandomIndex] * (max - min) / RATE_PERCENT_BASE;
    }

    private int _factor1;
    private int _factor2;

    /// <summary>
    /// Encodes by XOR with _factor1 and then subtracting _factor2, and _UnFactorValue undoes both:
    /// with factors 5 and 3, 10 becomes (10^5)-3 = 12 and decodes as (12+3)^5 = 10.
    /// </summary>
    private int _FactorValue(int value)
    {
        return (value ^ _factor1) - _factor2;
    }

    private int _UnFactorValue(int value)
    {
        return (value + _factor2) ^ _factor1;
    }

    protected override void _Awake()
    {
        // The hero joins the static list that the targeting, alive checks and PauseAllHero walk;
        // _Destroy removes it.
        allHeros.Add(this);
        _dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        // baseData must already be assigned when this runs, because the queue value below reads
        // its dynamic id.
        _actions = this.GetComponentsInChildren<HeroAction>();
        _superAction = _actions.Find((a) => a.isSuperAction);
        _queue = Mathf.Abs((int)baseData.dynamicData.id);
        if (_queue % 2 == 0)
        {
            _queue *= -1;
        }
        _isFacingRight = aHero.isFacingRight;
        // In quick mode no frame records are pushed, so the birth is not recorded; the same guard
        // wraps the other pushes in this class.
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FBirth(this));
        }
        // Position changes are recorded only while the hero is alive and quick mode is off.
        matchObject.onPosition += matchObject_onPosition;
    }

    private void matchObject_onPosition()
    {
        if (_isAlive)
        {
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FPosition(this, matchObject.position));
            }
        }
    }

    protected override void _Start()
    {
        // The factors must be chosen before any stat is encoded, so this comes first;
        // UnityEngine.Random.Range with ints excludes the upper bound, and a tplID of 0 leaves
        // both factors at 0.
        _factor1 = UnityEngine.Random.Range(-baseData.tplID, baseData.tplID);
        _factor2 = UnityEngine.Random.Range(-baseData.tplID, baseData.tplID);
        // Each stat is its base value plus the sum of that stat over all equipment, encoded before
        // it is stored.
        int add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.maxHealth;
        }
        _maxHealth = _FactorValue(baseData.maxHealth + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.maxEnergy;
        }
        _maxEnergy = _FactorValue(baseData.maxEnergy + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.attack;
        }
        _attack = _FactorValue(baseData.attack + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.magic;
        }
        _magic = _FactorValue(baseData.magic + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.defense;
        }
        _defense = _FactorValue(baseData.defense + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.antiMagic;
        }
        _antiMagic = _FactorValue(baseData.antiMagic + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.phyCrit;
        }
        _phyCrit = _FactorValue(baseData.phyCrit + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.magicCrit;
        }
        _magicCrit = _FactorValue(baseData.magicCrit + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.hpSpeed;
        }
        _hpSpeed = _FactorValue(baseData.hpSpeed + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.mpSpeed;
        }
        _mpSpeed = _FactorValue(baseData.mpSpeed + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.phyPen;
        }
        _phyPen = _FactorValue(baseData.phyPen + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.magicPen;
        }
        _magicPen = _FactorValue(baseData.magicPen + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.vampire;
        }
        _vampire = _FactorValue(baseData.vampire + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.cure;
        }
        _cure = _FactorValue(baseData.cure + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.dodge;
        }
        _dodge = _FactorValue(baseData.dodge + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.energyCostDec;
        }
        _energyCostDec = _FactorValue(baseData.energyCostDec + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.attackDistance;
        }
        _attackDistance = _FactorValue(baseData.attackDistance + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.attackSpeed;
        }
        _attackSpeed = _FactorValue(baseData.attackSpeed + add);
        add = 0;
        foreach (var equip in baseData.equips)
        {
            add += equip.moveSpeed;
        }
        _moveSpeed = _FactorValue(baseData.moveSpeed + add);
        // Taken straight from the template with no equipment bonus and no encoding.
        _superActionDistance = baseData.baseSuperActionDistance;
        if (dataInited != null)
        {
            dataInited(this);
        }
        if (baseData.dynamicData.other != null)
        {
            // A saved hp or mp above 0 is carried over, otherwise health starts full and energy at
            // 0; both pass through the clamped setters, so energy cannot exceed maxEnergy.
            if (baseData.dynamicData.other.hp > 0)
            {
                health = baseData.dynamicData.other.hp;
            }
            else
            {
                health = maxHealth;
            }
            if (baseData.dynamicData.other.mp > 0)
            {
                energy = baseData.dynamicData.other.mp;
            }
            else
            {
                energy = 0;
            }
        }
        else
        {
            health = maxHealth;
            energy = 0;
        }
        // A non-zero energy override in changeProperty replaces whatever starting energy was
        // chosen above.
        if (baseData.dynamicData.changeProperty != null && baseData.dynamicData.changeProperty.energy != 0)
        {
            energy = baseData.dynamicData.changeProperty.energy;
        }
        // Records the starting hp and mp under the hero's real side; star and grade are narrowed
        // to byte, and level and mp to short.
        if (isRealMine)
        {
            dotaProxy.process.mine.Add(new SpecialDataProcess.SingleProcess
            {
                tplID = baseData.tplID,
                star = (byte)baseData.dynamicData.star,
                grade = (byte)baseData.dynamicData.grade,
                level = (short)baseData.dynamicData.level,
                beginHp = health,
                beginMp = (short)energy
            });
        }
        else
        {
            dotaProxy.process.opp.Add(new SpecialDataProcess.SingleProcess
            {
                tplID = baseData.tplID,
                star = (byte)baseData.dynamicData.star,
                grade = (byte)baseData.dynamicData.grade,
                level = (short)baseData.dynamicData.level,
                beginHp = health,
                beginMp = (short)energy
            });
        }
        // Spreads heroes over the random table by id: id 23 gives p = 3 and index 30, while id -7
        // gives p = 7 + 5 = 12 and index (12 * 10) % 100 = 20.
        int p = Mathf.Abs((int)dynamicData.id) % 10;
        if (dynamicData.id < 0)
        {
            p += 5;
        }
        _fixRandomIndex = (p * 10) % 100;
        _randomIndex = _fixRandomIndex;
        // Runs after the team data is available, because TurnFace decides the facing from isMine.
        TurnFace();
        if (spawned != null)
        {
            spawned(this);
        }
        ResetScale();
        if (isBoss)
        {
            AddHeroFX(bossFX, EffectPos.Mid);
        }
        // These are static events, so each subscription holds this hero until _Destroy removes it.
        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
        HeroAction.beforeAnySuperAttack += HeroAction_beforeAnySuperAttack;
        HeroAction.afterAnySuperAttack += HeroAction_afterAnySuperAttack;
    }

    private void HeroAction_beforeAnySuperAttack(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // The attacking hero lifts its own pause so it keeps animating while the others stay
        // frozen.
        if (attacker == this && action.isSuperAction)
        {
            _StopBePaused();
        }
    }

    private void HeroAction_afterAnySuperAttack(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // The && terms bind before ||, so in the simulator the QTE check goes ahead even during a
        // replay, an ongoing QTE or the tutorial.
        if (!dotaProxy.isReplay && !MatchManager.instance.match.isOnQte
            && dotaProxy.type != DotaType.Toturial || GameConfig.ISSIMULATOR)
        {
            if (attacker == this && action.isSuperAction && attacker.isMine)
            {
                // Targets are heroes on the opposing real team that are not dead, or that are dead
                // but still running their funeral.
                List<Hero> list = allHeros.FindAll(new Predicate<Hero>(
                    (Hero h) => { return !h.isRealMine && (h.state != HeroState.Die || h.isFuneraling); }));
                if (_CanDoQte() && list.Count > 0)
                {
                    // The flag is set before the QTE is pushed, so later super attacks fail the
                    // outer check until PauseAllHero(false) clears it.
                    MatchManager.instance.match.isOnQte = true;
                    MatchManager.instance.match.PushQteAction(this, list, DotaQteCameraControl.instance.randomIndex,dotaProxy.qteId);
                }
            }
        }
    }

    private bool _CanDoQte()
    {
        //竞技场&&公会剿灭战 不playQte
        if (_dotaProxy.type == DotaType.PVP || _dotaProxy.type == DotaType.GuildDota)
        {
            return false;
        }
        if (!GameConfig.ISSIMULATOR && PlayerManager.me.playerLevel <= PlayerManager.instance.showPvPLevel && _dotaProxy.order <= 1)
        {
            return false;
        }
        // With int bounds Range returns 1 to 99, so a combined probability of 30 passes on rolls 1
        // to 30; the roll is taken even when the QTE data lookup fails next.
        int result = UnityEngine.Random.Range(1, 100);
        QteTplItem qteData = System.Array.Find<QteTplItem>(TPLManager.instance.qteTplItems, temp => temp.id == dotaProxy.qteId);
        if (qteData == null)
        {
            Log.Debug("---------- Qte id no found !!! " + dotaProxy.qteId);
            return false;
        }
        LostQteProxy lostQte = Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy;
        int dayProbablity = GameConfig.ISSIMULATOR ? 0 : QTEManager.Instance.GetServerDayQteProbablity();
        // The chance adds the server daily bonus (0 in the simulator) and the per-level and
        // per-type chances, and a QTE also needs at least one remaining use.
        int probablity = dayProbablity + QTEManager.Instance.GetQteProbability(qteData, dotaProxy.data.id) + QTEManager.Instance.GetQteProbability(qteData, dotaProxy.type);
        if (result <= probablity && dotaProxy.canDoQteTimes > 0)
        {
            return true;
        }
        return false;
    }

    public static void PauseAllHero(bool isPause)
    {
        // Pausing freezes every registered hero's animation; resuming clears isOnQte and restores
        // the run scale for moving heroes and the attack scale for the rest, except petrified
        // heroes, which stay frozen.
        MatchManager.instance.match.isQtePause = isPause;
        if (isPause)
        {
            ItemRewardDroper.QteRemoveAll();
            Facade.Instance.SendNotification("DOTA_HIDE_NO_NEED_COMPONENT", true);
        }
        else
        {
            MatchManager.instance.match.isOnQte = false;
            Facade.Instance.SendNotification("DOTA_SHOW_NO_NEED_COMPONENT", true);
        }
        foreach (var hero in allHeros)
        {
            if (isPause)
            {
                Log.Debug("----- pause hero : " + hero.gameObject.name + " state " + hero._animationTimeScale);
                hero.SetAnimationTimeScale(0);
            }
            else
            {
                if (hero.state == HeroState.Move)
                {
                    hero.SetAnimationTimeScale(hero.moveTimeScale);
                }
                else
                {
                    if (!hero.ExistStateEffect(typeof(InPetrifaction)))
                    {
                        hero.SetAnimationTimeScale(hero.attackTimeScale);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Set while this hero is frozen by someone else's pausing action; _isHighlighted marks a
    /// paused target whose colour was kept bright.
    /// </summary>
    private bool _isBePaused;
    private bool _isHighlighted;
    /// <summary>
    /// Colour saved on the first pause so that _StopBePaused can restore it.
    /// </summary>
    private Color _colorBeforePause = Color.white;
    private void _StopBePaused()
    {
        // Does nothing unless the hero was paused; it restores the colour and picks the time scale
        // the same way as PauseAllHero.
        if (_isBePaused)
        {
            _isBePaused = false;
            _isHighlighted = false;
            SetAnimationColor(_colorBeforePause);
            if (_state == HeroState.Move)
            {
                SetAnimationTimeScale(moveTimeScale);
            }
            else
            {
                if (!ExistStateEffect(typeof(InPetrifaction)))
                {
                    SetAnimationTimeScale(attackTimeScale);
                }
            }
        }
    }

    private void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Waits until no action is still pausing, so overlapping pauses end together.
        if (HeroAction.isAnyPausing) { return; }
        _StopBePaused();
    }

    private void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Dead heroes, the hero whose own action is pausing, and allies of the attacker during
        // this hero's own super action are left running.
        if (state == HeroState.Die)
        {
            return;
        }
        if (mAction != null && mAction.isPausing)
        {
            return;
        }
        if (mAction != null && mAction.isSuperAction && realTeamID == attacker.realTeamID)
        {
            return;
        }
        if (!_isBePaused)
        {
            // The colour is captured only on the first pause, so a second pause does not save the
            // already-dimmed colour; dimming scales RGB to 25% and keeps alpha.
            _isBePaused = true;
            SetAnimationTimeScale(0);
            _colorBeforePause = animationColor;
            if (!_isHighlighted)
            {
                Color color = animationColor;
                color.r *= 0.25f;
                color.g *= 0.25f;
                color.b *= 0.25f;
                SetAnimationColor(color);
            }
        }
        // A highlighted action's targets get their saved colour back while staying frozen.
        if (!_isHighlighted && action.hightlightTarget && targets.Contains(this))
        {
            _isHighlighted = true;
            SetAnimationColor(_colorBeforePause);
        }
    }

    protected override void _Destroy()
    {
        // Undoes every subscription made in _Awake and _Start and leaves the shared list, so
        // static events and allHeros drop this hero.
        matchObject.onPosition -= matchObject_onPosition;
        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
        HeroAction.beforeAnySuperAttack -= HeroAction_beforeAnySuperAttack;
        HeroAction.afterAnySuperAttack -= HeroAction_afterAnySuperAttack;
        allHeros.Remove(this);
        // After this, getters that read baseData or dotaProxy can no longer be used.
        baseData = null;
        _dotaProxy = null;
    }

    /// <summary>
    /// Defaults to force = true, so unlike the health setter it also writes health while the state
    /// is Die.
    /// </summary>
    public void SetHealth(int h, bool force = true)
    {
        _SetHealth(h, force);
    }

    protected virtual void _SetHealth(int h, bool force)
    {
        if (state == HeroState.Die && !force) { return; }
        // The stored result is simply h clamped to 0..maxHealth: at 100 of 100, asking for 150
        // stores 100 but the delta of 50 still raises healthChange.
        int deltaH = h - health;
        int newHealth = Mathf.Clamp(health + deltaH, 0, maxHealth);

        _health = _FactorValue(newHealth);

        if (deltaH != 0 && healthChange != null)
        {
            healthChange();
        }
        // Reaching 0 starts the death sequence; _Die returns at once if the hero is already dead.
        if (health <= 0)
        {
            _Die();
        }
    }

    public int Armor(int deltaH, Hero attacker, bool isMagic)
    {
        // Each DefendEffect component reduces or alters the incoming amount in turn, and the last
        // result is returned.
        List<DefendEffect> components = this.GetComponents<DefendEffect>();
        foreach (var effect in components)
        {
            deltaH = effect.Change(deltaH, attacker, isMagic);
        }
        return deltaH;
    }

    public void ShowAddHealth(int deltaH)
    {
        // Only gains are shown as floating text; zero and negative values are ignored.
        if (deltaH > 0)
        {
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(this, FloatTextType.Add, deltaH, false));
            }
        }
    }

    public void ShowAddEnergy(int deltaE)
    {
        if (deltaE > 0)
        {
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(this, FloatTextType.AddEnergy, deltaE, false));
            }
        }
    }

    public void PlayHurtFX()
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FSFX(hurtSFX));
        }
        // The hurt FX is still created, and gets an id, in quick mode, though its birth is not
        // recorded there.
        AddHeroFX(hurtFX, EffectPos.Bottom);
    }

    /// <summary>
    /// Changes no value; it only raises energyChange for living heroes.
    /// </summary>
    public void SetEnergy()
    {
        if (state == HeroState.Die) { return; }
        if (energyChange != null)
        {
            energyChange();
        }
    }

    protected virtual void _SetEnergy(int e)
    {
        if (state == HeroState.Die) { return; }
        int deltaE = e - energy;
        // Clamped to 0..maxEnergy; unlike health, reaching 0 energy has no further effect.
        int newEnergy = Mathf.Clamp(energy + deltaE, 0, maxEnergy);

        _energy = _FactorValue(newEnergy);

        if (deltaE != 0 && energyChange != null)
        {
            energyChange();
        }
    }

    /// <summary>
    /// A short death path: it sets Die and raises leave, but runs no funeral, death effects, die or
    /// anyDie events; the true flag on FDie marks this path.
    /// </summary>
    public void SummonDie()
    {
        if (state == HeroState.Die) { return; }
        state = HeroState.Die;
        if (leave != null)
        {
            leave();
        }
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FDie(this, true));
        }
    }

    protected virtual void _Die()
    {
        if (state == HeroState.Die) { return; }
        // The state goes through the non-forced setter, so active state effects see Die before the
        // funeral starts.
        state = HeroState.Die;
        if (leave != null)
        {
            leave();
        }
        StartCoroutine(_Funeral());
    }

	private IEnumerator _Funeral ()
	{
		// While this is true, dead opponents still count as QTE targets.
		_isFuneraling = true;
		List<OnPreDieEffect> pdes = this.GetComponents<OnPreDieEffect> ();
		// Pre-die effects run one after another, each finishing before the next starts.
		foreach (var pde in pdes) {
			yield return StartCoroutine (pde.OnPreDieAction ());
		}
		OnDieResurrect effect = this.GetComponent<OnDieResurrect> ();
		if (effect == null || !effect.AdjustResurrect ()) {
			if (die != null) {
				die ();
			}
			if (anyDie != null) {
				anyDie ();
			}
			if (!MatchManager.instance.isQuickly) {
				MatchManager.instance.PushFrameData (new FDie (this, false));
			}
		}
		// The death FX and SFX run whether or not resurrection happened.
		AddHeroFX (deathFX, EffectPos.Top);
		if (!MatchManager.instance.isQuickly) {
			MatchManager.instance.PushFrameData (new FSFX (deathSFX));
		}
		// Waits for the die animation, whose length SetAnimation returns, through
		// WaitForSuperAction.
		yield return WaitForSuperAction.Do (this, SetAnimation (HeroAnimation.Die, false));
		// On-die effects are skipped once the current order is over.
		if (!dotaProxy.isCurrentOrderOver) {
			List<OnDieEffect> odes = this.GetComponents<OnDieEffect> ();
			foreach (var ode in odes) {
				yield return StartCoroutine (ode.OnDieAction ());
			}
		}
		// If something changed the state during the funeral, revive is raised instead of recording
		// the burial.
		if (state == HeroState.Die) {
			if (!MatchManager.instance.isQuickly) {
				MatchManager.instance.PushFrameData (new FBurial (this));
			}
		} else {
			if (revive != null) {
				revive ();
			}
		}
		_isFuneraling = false;
	}
    protected HeroState GetChangedState(HeroState s)
    {
        // Once dead, a non-forced change cannot leave Die; otherwise each StateEffect may rewrite
        // the requested state in component order.
        if (_state == HeroState.Die) { return HeroState.Die; }
        HeroState _control = s;
        List<StateEffect> components = this.GetComponents<StateEffect>();
        foreach (var effect in components)
        {
            _control = effect.Change(_control);
        }
        return _control;
    }

    protected virtual void _SetState(HeroState s)
    {
        // AttackEnd is final: even forced changes are ignored after it.
        if (_state == HeroState.AttackEnd)
        {
            Log.Warning("已经获胜，确尝试更改英雄属性为：" + s);
            return;
        }
        // The state is stored before the switch; the animation checks compare against what is
        // currently playing, so a state whose animation is already running is not restarted.
        _state = s;
        switch (_state)
        {
            case HeroState.Move:
                if (heroAnimation != HeroAnimation.Run)
                {
                    SetAnimation(HeroAnimation.Run, true);
                    SetAnimationTimeScale(moveTimeScale);
                }
                break;
            case HeroState.Idle:
                // A petrified hero freezes in place instead of switching to the idle animation.
                if (ExistStateEffect(typeof(InPetrifaction)))
                {
                    SetAnimationTimeScale(0f);
                    break;
                }
                if (heroAnimation != HeroAnimation.Idle)
                {
                    SetAnimation(HeroAnimation.Idle, true);
                    SetAnimationTimeScale(attackTimeScale);
                }
                break;
            case HeroState.Ready:
                if (heroAnimation != HeroAnimation.Idle)
                {
                    SetAnimation(HeroAnimation.Idle, true);
                    SetAnimationTimeScale(attackTimeScale);
                }
                break;
            case HeroState.Attack:
                SetAnimationTimeScale(attackTimeScale);
                break;
            case HeroState.AttackEnd:
                SetAnimation(HeroAnimation.Victory, true);
                break;
            case HeroState.Die:
                // Dead heroes run at normal speed so the die animation plays in its full duration.
                SetAnimationTimeScale(1f);
                break;
            default:
                break;
        }
    }

    public void TurnFace(bool forced = false)
    {
        // Own-side heroes face right and others face left, using the persuaded-aware isMine;
        // forced flips regardless.
        if (forced || (!isMine && isFacingRight) || (isMine && !isFacingRight))
        {
            _isFacingRight = !_isFacingRight;
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FTurnFace(this));
            }
        }
    }

    public static int NumberOf(string n)
    {
        // Counts registered heroes whose GameObject name matches exactly.
        return allHeros.FindAll(p => p.gameObject.name == n).Count;
    }

    public T AddEffect<T>() where T : MatchBehavior
    {
        // The component is added to the match object, not to this hero's GameObject.
        return matchObject.AddComponent<T>() as T;
    }

    public void ResetScale()
    {
        if (isBoss && !MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FScale(this, mBossScale));
        }
    }

    public int AddHeroFX(GameObject prefab, EffectPos pos, Hero hero = null, bool isDestroyWhenOrderOver = true)
    {
        // Returns -1 for a missing prefab; otherwise it takes an id from MatchManager even in
        // quick mode, and the effect follows this hero unless another is given.
        if (prefab == null)
        {
            return -1;
        }
        int id = MatchManager.instance.fxID;
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFXBirth(id, this, prefab, pos, hero ?? this, isDestroyWhenOrderOver));
        }
        return id;
    }

    public int AddHeroFX(string prefab, EffectPos pos, Hero hero = null, bool isDestroyWhenOrderOver = true)
    {
        // Same as the prefab overload, but the effect is named by a string and a null or empty
        // name returns -1.
        if (string.IsNullOrEmpty(prefab))
        {
            return -1;
        }
        int id = MatchManager.instance.fxID;
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFXBirth(id, this, prefab, pos, hero ?? this, isDestroyWhenOrderOver));
        }
        return id;
    }

    public void SetAnimationHSV(Vector3 hsv)
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FAnimationHSV(this, hsv));
        }
        // The value is stored even in quick mode, so readers of animationHSV see it either way.
        _animationHSV = hsv;
    }

    public void ResetAnimationHSV()
    {
        Vector3 hsv = Vector3.zero;
        // The first live petrification or freeze with a non-zero HSV wins, in component order;
        // otherwise the tint goes back to zero.
        List<HeroEffect> components = this.GetComponents<HeroEffect>();
        foreach (var effect in components)
        {
            var inPetrifaction = effect as InPetrifaction;
            if (inPetrifaction != null)
            {
                if (!inPetrifaction.isAliving || inPetrifaction.HSV == Vector3.zero) { continue; }
                hsv = inPetrifaction.HSV;
                break;
            }
            var frozen = effect as Frozen;
            if (frozen != null)
            {
                if (!frozen.isAliving || frozen.HSV == Vector3.zero) { continue; }
                hsv = frozen.HSV;
                break;
            }
        }
        SetAnimationHSV(hsv);
    }

    public void SetAnimationColor(Color color)
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FAnimationColor(this, color));
        }
        _animationColor = color;
    }

    public void ResetAnimationColor()
    {
        Color color = Color.white;
        // The first live OnFire or Senescence with a non-white colour wins, in component order;
        // otherwise the colour returns to white.
        List<HeroEffect> components = this.GetComponents<HeroEffect>();
        foreach (var effect in components)
        {
            var onFire = effect as OnFire;
            if (onFire != null)
            {
                if (!onFire.isAliving || onFire.color == Color.white) { continue; }
                color = onFire.color;
                break;
            }
            var senescence = effect as Senescence;
            if (senescence != null)
            {
                if (!senescence.isAliving || senescence.color == Color.white) { continue; }
                color = senescence.color;
                break;
            }
        }
        SetAnimationColor(color);
    }

    public void SetAnimationActive(bool isActive)
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FAnimationActive(this, isActive));
        }
    }

    public void SetAnimationTimeScale(float timeScale)
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FAnimationTimeScale(this, timeScale));
        }
        _animationTimeScale = timeScale;
    }

    public void SetAnimationSkeleton(SkeletonDataAsset asset)
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FAnimationSkeleton(this, asset));
        }
    }

    public void ResetAnimationSkeleton()
    {
        SkeletonDataAsset asset = null;
        // Uses the first live Polymorphed skeleton, or null for none; this push is made even in
        // quick mode.
        List<Polymorphed> components = this.GetComponents<Polymorphed>();
        for (int index = 0; index < components.Count; index++)
        {
            if (!components[index].isAliving) { continue; }
            asset = components[index].PolymorphedAnimation;
            break;
        }
        MatchManager.instance.PushFrameData(new FAnimationSkeleton(this, asset));
    }

    public void ResetAnimationTimeScale()
    {
        // Any live freeze or petrification freezes the animation, otherwise attack speed decides;
        // the Move state is not considered here.
        float timeScale = attackTimeScale;
        List<HeroEffect> components = this.GetComponents<HeroEffect>();
        foreach (var effect in components)
        {
            var frozen = effect as Frozen;
            if (frozen != null)
            {
                if (!frozen.isAliving) { continue; }
                timeScale = 0;
                break;
            }
            var inPetrifaction = effect as InPetrifaction;
            if (inPetrifaction != null)
            {
                if (!inPetrifaction.isAliving) { continue; }
                timeScale = 0;
                break;
            }
        }
        SetAnimationTimeScale(timeScale);
    }

    public float SetAnimation(HeroAnimation heroAnimation, bool loop = false)
    {
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FAnimation(this, heroAnimation, loop));
        }
        _heroAnimation = heroAnimation;
        int index = (int)heroAnimation;
        // The duration is looked up by the animation's enum value, and 0 is used when the layout
        // has no entry.
        float duration = index < aHero.durations.Length ? aHero.durations[index] : 0;
        _isAnimationLoop = loop;
        // A looping animation gets no countdown, while a one-shot one counts down its duration in
        // _OnUpdate.
        if (loop)
        {
            _delay = 0;
        }
        else
        {
            _delay = duration;
        }
        return duration;
    }

    protected override void _OnUpdate()
    {
        if (!_isAnimationLoop)
        {
            if (_delay > 0)
            {
                // The countdown is scaled by the animation time scale, so a 1.2 s clip at scale
                // 0.5 takes 2.4 s of match time, and a paused hero (scale 0) does not advance.
                _delay -= MatchManager.instance.deltaTime * animationTimeScale;
            }
            else
            {
                // Clearing the current animation lets the next _SetState for Move, Idle or Ready
                // start its animation again.
                _heroAnimation = (HeroAnimation)(-1);
                _isAnimationLoop = true;
                _delay = 0;
            }
        }
    }

    public new string name
    {
        // Hides the inherited name with new and reads the GameObject's name.
        get { return gameObject.name; }
    }
}
