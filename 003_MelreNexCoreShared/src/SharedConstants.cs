/*
 * String constants: header tag names for platform and version number, a build-type key with its
 * debug value, and the Android and iOS platform tags.
 */
namespace MelreNex.Core.Shared
{
    public static class SharedConstants
    {
        public const string PlatformHeaderTag = "platformName";
        public const string VersionNumberHeaderTag = "versionNumber";
        public const string BuildType = "buildType";
        public const string DebugType = "debug";

        public const string AndroidPlatformTag = "ANDROID";
        public const string IOSPlatformTag = "IOS";
    }
}
