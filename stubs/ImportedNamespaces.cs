// Plain stand-ins for namespaces of SDKs that src/ imports but never uses (GameAnalytics,
// Anti-Cheat Toolkit); not the SDKs. C# needs a type in a namespace for `using` to compile.
namespace GameAnalyticsSDK
{
    /// <summary>Placeholder so that `using GameAnalyticsSDK;` compiles.</summary>
    internal static class NamespacePlaceholder
    {
    }
}

namespace GameAnalyticsSDK.Setup
{
    /// <summary>Placeholder so that `using GameAnalyticsSDK.Setup;` compiles.</summary>
    internal static class NamespacePlaceholder
    {
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Placeholder so that `using CodeStage.AntiCheat.ObscuredTypes;` compiles.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
