// The stand-in engine holds global state: the tests run one at a time.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
