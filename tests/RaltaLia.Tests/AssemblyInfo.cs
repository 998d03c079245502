// The language (LVLanguage, the UI culture) and Windows Forms are shared by the whole process:
// test classes that change them must not run at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
