// Stand-in for outside libraries (LINQ to GameObject, TouchInput, MiniJSON, HOTween, DOTween, PLua, LitJson, the
// Facebook SDK) whose namespaces files of the game name in using lines without calling them.
namespace Unity.Linq { internal static class Library { } }
namespace Thinksquirrel.TInput { internal static class Library { } }
namespace MiniJSON { internal static class Library { } }
namespace Holoville.HOTween { internal static class Library { } }
namespace DG.Tweening { internal static class Library { } }
namespace PLua { internal static class Library { } }
namespace Hero_LitJson { internal static class Library { } }
namespace FacebookCS { internal static class Library { } }
