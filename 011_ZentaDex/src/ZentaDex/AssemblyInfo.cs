using System.Runtime.CompilerServices;

// ZentaDex_Resource (internal, generated) is also the text resource of 015_JALDERIO.
[assembly: InternalsVisibleTo("JALDERIO")]
