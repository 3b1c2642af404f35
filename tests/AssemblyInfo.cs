// The tests share one database and Mono's configuration system, which is not safe to first read
// from several threads at once: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
