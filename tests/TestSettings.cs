// Mono's WinForms runs one message loop at a time: the test classes (several show forms) run one
// after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
