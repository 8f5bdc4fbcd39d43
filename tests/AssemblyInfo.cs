using Xunit;

// The program keeps its settings, log event and configuration in static members, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
