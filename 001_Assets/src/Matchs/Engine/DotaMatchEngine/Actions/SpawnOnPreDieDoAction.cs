/// <summary>
/// Once the hero is spawned, adds an OnPreDieDoAction to the hero's match object and binds it to
/// the hero action whose game object matches the layout's action.
/// </summary>
public class SpawnOnPreDieDoAction : SpawnPassiveAbility
{
    Layout_SpawnOnPreDieDoAction _layout { get { return layout as Layout_SpawnOnPreDieDoAction; } }
    protected override void _Spawned()
    {
        OnPreDieDoAction effect = matchObject.AddComponent<OnPreDieDoAction>();
        effect.action = mHero.actions.Find(a => a.gameObject == _layout.action.gameObject);
    }
}
