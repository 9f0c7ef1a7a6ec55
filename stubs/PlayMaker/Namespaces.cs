// Stand-ins for PlayMaker and ShareSDK: the game's files only name their namespaces, and a namespace needs a type to exist.
namespace HutongGames.PlayMaker { class Namespace { } }
namespace cn.sharesdk.unity3d { class Namespace { } }
