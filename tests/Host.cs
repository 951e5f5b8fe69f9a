using Xunit;

// The stand-ins hold static state (time, input, prefs, FSM globals), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
