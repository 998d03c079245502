using Xunit;

// Windows Forms under Mono keeps one driver per process: the tests that open forms run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
