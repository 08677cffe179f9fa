// Stand-in for UnityEngine.Analytics (Unity engine): PurchaseableCard imports it and uses nothing from it.
namespace UnityEngine.Analytics
{
}
