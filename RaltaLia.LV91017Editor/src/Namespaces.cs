// RaltaLia.Instruments (the instrument assemblies) and RaltaLia.Properties (the base library's
// resources) are imported by this part but none of their types is used; declaring them here lets
// those using directives resolve without referencing the instrument assemblies.
namespace RaltaLia.Instruments
{
}

namespace RaltaLia.Properties
{
}
