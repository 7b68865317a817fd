using Xunit;

// The stand-in engine is single threaded and static, as the engine is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
