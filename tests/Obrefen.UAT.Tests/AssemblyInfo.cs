using Xunit;

// The program's parts work in their process's working directory and share files there: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
