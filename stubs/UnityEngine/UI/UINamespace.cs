// Stand-in for the UnityEngine.UI namespace: src imports it but uses none of its types.
namespace UnityEngine.UI
{
    internal static class UINamespace { }
}
