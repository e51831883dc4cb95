// The stand-in engine is one static world: test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
