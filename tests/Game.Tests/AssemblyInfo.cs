using Xunit;

// The game keeps its tables, singletons and server connection in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
