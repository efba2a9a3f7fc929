using Xunit;

// WinForms under Mono draws through cairo, which is not safe from several test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
