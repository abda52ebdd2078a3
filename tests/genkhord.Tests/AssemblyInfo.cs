using Xunit;

// The program keeps its windows and settings in statics (MainForm.Instance, SubConfig), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
