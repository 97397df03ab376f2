// Stand-in for the namespaces of the Umeng game analytics plug-in, which src/ imports but does
// not use. C# has no empty namespaces, so each holds one unused placeholder type.

namespace UMGameAnalyticsSDK
{
	// Placeholder: only makes the namespace exist.
	internal static class NamespacePlaceholder
	{
	}
}

namespace UMGameAnalyticsLibForAndroid
{
	// Placeholder: only makes the namespace exist.
	internal static class NamespacePlaceholder
	{
	}
}
