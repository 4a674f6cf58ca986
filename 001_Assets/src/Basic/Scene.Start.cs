using Basic.Managers;

// The first module the game enters once the Scene is ready.
public partial class Scene
{
    partial void _EnterFirstModule()
    {
        ModuleManager.instance.GotoModule(typeof(InitializeModule), null, null);
    }
}
