/*
 * Defines a callback type that takes an integer id and a body stream.
 */
using System.IO;

namespace VALDENOR.Car
{
    public delegate void PacketProc(int id, Stream body);
}
