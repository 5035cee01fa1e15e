using System.Runtime.CompilerServices;

// The tests run the jobs through Program.RunJob.
[assembly: InternalsVisibleTo("EigenbelegToolAlpha.Tests")]
