namespace TableConfigSorter
{
}

namespace NetworkLib
{
}

namespace Net
{
}

namespace VALDENOR.Car.Protocol
{
}
