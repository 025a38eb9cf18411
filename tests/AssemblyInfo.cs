// Forms created by parallel test classes crash Mono; the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
