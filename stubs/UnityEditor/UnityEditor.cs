// Stand-in for the Unity editor's UnityEditor namespace: the game only names it in a using line.
namespace UnityEditor
{
    static class NamespaceHolder { }
}
