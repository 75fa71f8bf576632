using Xunit;

// The engine stand-in keeps one scene and the game keeps static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
