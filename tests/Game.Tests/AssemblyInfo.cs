// The stand-in engine keeps one world in static state, as Unity does: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
