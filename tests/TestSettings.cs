using Xunit;

// The jobs under test share process-wide state (the TOC node limit of 006, the emulated registry, the wizard's
// ApplicationFactory), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
