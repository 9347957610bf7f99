using System.Runtime.CompilerServices;

// The tests of the access utility reach its internal classes (WebConfigurationUtil, SqlServices).
[assembly: InternalsVisibleTo("Fenvolia.cSupport.Tools.Tests")]
