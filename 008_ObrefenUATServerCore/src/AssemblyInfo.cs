using System.Runtime.CompilerServices;

// Reports reads the usage tables through the internal CUATTables, as ServerCore's managers do.
[assembly: InternalsVisibleTo("Obrefen.UAT.Reports")]
