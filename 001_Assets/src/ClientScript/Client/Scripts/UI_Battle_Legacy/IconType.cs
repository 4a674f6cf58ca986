// Index of a module in PlayerManager.updateModuleArray (0 flash cards, 1 the game's notices).
public enum IconType
{
    expedition = 2,
}
