using Xunit;

// The programs under test keep static state (the workbench, the resource service, the run context)
// and Windows Forms wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
