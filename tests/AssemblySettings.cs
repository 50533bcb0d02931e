using Xunit;

// The tests share the registry, the engine stand-in's state and static settings of the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
