// Stand-in for the SmartLocalization library: AnimationState imports its namespace and uses nothing from it.
namespace SmartLocalization
{
}
