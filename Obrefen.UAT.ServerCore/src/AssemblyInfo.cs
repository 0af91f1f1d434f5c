using System.Runtime.CompilerServices;

// Reports reads the usage tables and its XML files through the internal CUATTables and CXmlSettingsFile.
[assembly: InternalsVisibleTo("Obrefen.UAT.Reports")]
