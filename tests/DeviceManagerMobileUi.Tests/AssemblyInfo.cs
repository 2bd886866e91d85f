using Xunit;

// Forms' Device, Application.Current and MessagingCenter are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
