// Stand-in for the ZergRush library: the AI classes import its namespaces and use nothing from them.
namespace ZergRush
{
}

namespace ZergRush.ReactiveUI
{
}
