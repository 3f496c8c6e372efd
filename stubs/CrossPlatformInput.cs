// Stand-in for Unity's Standard Assets cross-platform input: the scripts only name its namespace.
namespace UnityStandardAssets.CrossPlatformInput {
}
