// The engine stand-in holds one scene, one clock and one PlayerPrefs: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
