using System.Runtime.CompilerServices;

// ServerCore reads and writes UAT.config's discovery settings through the internal CUATConfig.
[assembly: InternalsVisibleTo("Obrefen.UAT.ServerCore")]
