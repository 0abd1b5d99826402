using Xunit;

// The stand-in's engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
